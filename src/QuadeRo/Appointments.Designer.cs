using System.Drawing;
using System.Windows.Forms;

namespace QuadeRo
{
    partial class Appointments
    {
        private void InitializeComponent()
        {
            this.lblAppointmentDate = new Label();
            this.dtpAppointmentDate = new DateTimePicker();
            this.lstAppointments = new ListBox();
            this.btnCancelAppointment = new Button();
            this.grpNewAppointment = new GroupBox();
            this.lblAppointmentPatientID = new Label();
            this.txtAppointmentPatientID = new TextBox();
            this.lblAppointmentTime = new Label();
            this.dtpAppointmentTime = new DateTimePicker();
            this.lblAppointmentComment = new Label();
            this.txtAppointmentComment = new TextBox();
            this.btnAddAppointment = new Button();
            this.grpNewAppointment.SuspendLayout();
            this.SuspendLayout();
            this.lblAppointmentDate.Location = new Point(12, 15);
            this.lblAppointmentDate.Size = new Size(40, 20);
            this.lblAppointmentDate.Text = "Date";
            this.dtpAppointmentDate.Location = new Point(60, 12);
            this.dtpAppointmentDate.Size = new Size(200, 20);
            this.dtpAppointmentDate.ValueChanged += new System.EventHandler(this.dtpAppointmentDate_ValueChanged);
            this.lstAppointments.Location = new Point(12, 42);
            this.lstAppointments.Size = new Size(360, 160);
            this.btnCancelAppointment.Location = new Point(232, 208);
            this.btnCancelAppointment.Size = new Size(140, 23);
            this.btnCancelAppointment.Text = "Cancel Appointment";
            this.btnCancelAppointment.Click += new System.EventHandler(this.btnCancelAppointment_Click);
            this.grpNewAppointment.Controls.Add(this.lblAppointmentPatientID);
            this.grpNewAppointment.Controls.Add(this.txtAppointmentPatientID);
            this.grpNewAppointment.Controls.Add(this.lblAppointmentTime);
            this.grpNewAppointment.Controls.Add(this.dtpAppointmentTime);
            this.grpNewAppointment.Controls.Add(this.lblAppointmentComment);
            this.grpNewAppointment.Controls.Add(this.txtAppointmentComment);
            this.grpNewAppointment.Controls.Add(this.btnAddAppointment);
            this.grpNewAppointment.Location = new Point(12, 240);
            this.grpNewAppointment.Size = new Size(360, 130);
            this.grpNewAppointment.Text = "New Appointment";
            this.lblAppointmentPatientID.Location = new Point(10, 22);
            this.lblAppointmentPatientID.Size = new Size(70, 20);
            this.lblAppointmentPatientID.Text = "Patient ID";
            this.txtAppointmentPatientID.Location = new Point(90, 20);
            this.txtAppointmentPatientID.Size = new Size(80, 20);
            this.lblAppointmentTime.Location = new Point(10, 48);
            this.lblAppointmentTime.Size = new Size(70, 20);
            this.lblAppointmentTime.Text = "Time";
            this.dtpAppointmentTime.Format = DateTimePickerFormat.Custom;
            this.dtpAppointmentTime.CustomFormat = "HH:mm";
            this.dtpAppointmentTime.ShowUpDown = true;
            this.dtpAppointmentTime.Location = new Point(90, 46);
            this.dtpAppointmentTime.Size = new Size(80, 20);
            this.lblAppointmentComment.Location = new Point(10, 74);
            this.lblAppointmentComment.Size = new Size(70, 20);
            this.lblAppointmentComment.Text = "Comment";
            this.txtAppointmentComment.Location = new Point(90, 72);
            this.txtAppointmentComment.Size = new Size(260, 20);
            this.btnAddAppointment.Location = new Point(250, 100);
            this.btnAddAppointment.Size = new Size(100, 23);
            this.btnAddAppointment.Text = "Add";
            this.btnAddAppointment.Click += new System.EventHandler(this.btnAddAppointment_Click);
            this.ClientSize = new Size(384, 382);
            this.Controls.Add(this.lblAppointmentDate);
            this.Controls.Add(this.dtpAppointmentDate);
            this.Controls.Add(this.lstAppointments);
            this.Controls.Add(this.btnCancelAppointment);
            this.Controls.Add(this.grpNewAppointment);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Appointments";
            this.grpNewAppointment.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Label lblAppointmentDate;

        private DateTimePicker dtpAppointmentDate;

        private ListBox lstAppointments;

        private Button btnCancelAppointment;

        private GroupBox grpNewAppointment;

        private Label lblAppointmentPatientID;

        private TextBox txtAppointmentPatientID;

        private Label lblAppointmentTime;

        private DateTimePicker dtpAppointmentTime;

        private Label lblAppointmentComment;

        private TextBox txtAppointmentComment;

        private Button btnAddAppointment;
    }
}
