using System.Drawing;
using System.Windows.Forms;

namespace QuadeRo
{
    partial class WhyFullVersion
    {
        private void InitializeComponent()
        {
            this.lblWhyFullVersion = new Label();
            this.btnCloseWhyFullVersion = new Button();
            this.SuspendLayout();
            this.lblWhyFullVersion.Location = new Point(12, 12);
            this.lblWhyFullVersion.Size = new Size(360, 150);
            this.lblWhyFullVersion.Text = "The trial version keeps your patients, visits, lab results, medicines and appointments.\n\nRegistering QuadeRo with a licence number adds:\n- printed prescriptions and discharge summaries\n- reports: the graph of fees by month or by year\n- settings: clinic details, password, backup and restore of your data";
            this.btnCloseWhyFullVersion.DialogResult = DialogResult.OK;
            this.btnCloseWhyFullVersion.Location = new Point(297, 170);
            this.btnCloseWhyFullVersion.Text = "Close";
            this.AcceptButton = this.btnCloseWhyFullVersion;
            this.ClientSize = new Size(384, 205);
            this.Controls.Add(this.lblWhyFullVersion);
            this.Controls.Add(this.btnCloseWhyFullVersion);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Why the full version";
            this.ResumeLayout(false);
        }

        private Label lblWhyFullVersion;

        private Button btnCloseWhyFullVersion;
    }
}
