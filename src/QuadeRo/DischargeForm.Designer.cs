using System.Drawing;
using System.Windows.Forms;

namespace QuadeRo
{
    partial class DischargeForm
    {
        private void InitializeComponent()
        {
            this.lblDischargeTo = new Label();
            this.txtDischargeTo = new TextBox();
            this.lblCoveringNote = new Label();
            this.txtCoveringNote = new RichTextBox();
            this.lblEndNote = new Label();
            this.txtEndNote = new RichTextBox();
            this.btnSaveDischarge = new Button();
            this.btnCancelDischarge = new Button();
            this.SuspendLayout();
            this.lblDischargeTo.Location = new Point(12, 15);
            this.lblDischargeTo.Size = new Size(100, 20);
            this.lblDischargeTo.Text = "Discharge To";
            this.txtDischargeTo.Location = new Point(120, 12);
            this.txtDischargeTo.Size = new Size(300, 20);
            this.lblCoveringNote.Location = new Point(12, 43);
            this.lblCoveringNote.Size = new Size(100, 20);
            this.lblCoveringNote.Text = "Covering Note";
            this.txtCoveringNote.Location = new Point(120, 40);
            this.txtCoveringNote.Size = new Size(300, 90);
            this.lblEndNote.Location = new Point(12, 141);
            this.lblEndNote.Size = new Size(100, 20);
            this.lblEndNote.Text = "End Note";
            this.txtEndNote.Location = new Point(120, 138);
            this.txtEndNote.Size = new Size(300, 60);
            this.btnSaveDischarge.Location = new Point(264, 208);
            this.btnSaveDischarge.Text = "Save, Print";
            this.btnSaveDischarge.Click += new System.EventHandler(this.btnSaveDischarge_Click);
            this.btnCancelDischarge.DialogResult = DialogResult.Cancel;
            this.btnCancelDischarge.Location = new Point(345, 208);
            this.btnCancelDischarge.Text = "Cancel";
            this.CancelButton = this.btnCancelDischarge;
            this.ClientSize = new Size(432, 243);
            this.Controls.Add(this.lblDischargeTo);
            this.Controls.Add(this.txtDischargeTo);
            this.Controls.Add(this.lblCoveringNote);
            this.Controls.Add(this.txtCoveringNote);
            this.Controls.Add(this.lblEndNote);
            this.Controls.Add(this.txtEndNote);
            this.Controls.Add(this.btnSaveDischarge);
            this.Controls.Add(this.btnCancelDischarge);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Discharge Summary";
            this.ResumeLayout(false);
        }

        private Label lblDischargeTo;

        private TextBox txtDischargeTo;

        private Label lblCoveringNote;

        private RichTextBox txtCoveringNote;

        private Label lblEndNote;

        private RichTextBox txtEndNote;

        private Button btnSaveDischarge;

        private Button btnCancelDischarge;
    }
}
