using System.Drawing;
using System.Windows.Forms;

namespace QuadeRo
{
    partial class MedsForm
    {
        private void InitializeComponent()
        {
            this.lblMedicineName = new Label();
            this.lblDosage = new Label();
            this.txtDosage = new TextBox();
            this.btnSaveDosage = new Button();
            this.btnRemoveMed = new Button();
            this.btnCancelMed = new Button();
            this.SuspendLayout();
            this.lblMedicineName.Location = new Point(12, 12);
            this.lblMedicineName.Size = new Size(300, 20);
            this.lblDosage.Location = new Point(12, 40);
            this.lblDosage.Size = new Size(60, 20);
            this.lblDosage.Text = "Dosage";
            this.txtDosage.Location = new Point(80, 38);
            this.txtDosage.Size = new Size(232, 20);
            this.btnSaveDosage.Location = new Point(12, 72);
            this.btnSaveDosage.Text = "Save";
            this.btnSaveDosage.Click += new System.EventHandler(this.btnSaveDosage_Click);
            this.btnRemoveMed.Location = new Point(124, 72);
            this.btnRemoveMed.Text = "Remove";
            this.btnRemoveMed.Click += new System.EventHandler(this.btnRemoveMed_Click);
            this.btnCancelMed.DialogResult = DialogResult.Cancel;
            this.btnCancelMed.Location = new Point(237, 72);
            this.btnCancelMed.Text = "Cancel";
            this.AcceptButton = this.btnSaveDosage;
            this.CancelButton = this.btnCancelMed;
            this.ClientSize = new Size(324, 107);
            this.Controls.Add(this.lblMedicineName);
            this.Controls.Add(this.lblDosage);
            this.Controls.Add(this.txtDosage);
            this.Controls.Add(this.btnSaveDosage);
            this.Controls.Add(this.btnRemoveMed);
            this.Controls.Add(this.btnCancelMed);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Prescribed Medicine";
            this.ResumeLayout(false);
        }

        private Label lblMedicineName;

        private Label lblDosage;

        private TextBox txtDosage;

        private Button btnSaveDosage;

        private Button btnRemoveMed;

        private Button btnCancelMed;
    }
}
