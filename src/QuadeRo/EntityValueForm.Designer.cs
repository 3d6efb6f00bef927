using System.Drawing;
using System.Windows.Forms;

namespace QuadeRo
{
    partial class EntityValueForm
    {
        private void InitializeComponent()
        {
            this.cmbEntity = new ComboBox();
            this.lblEntityValue = new Label();
            this.txtEntityValue = new TextBox();
            this.btnOkEntity = new Button();
            this.btnCancelEntity = new Button();
            this.SuspendLayout();
            this.cmbEntity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbEntity.Location = new Point(12, 12);
            this.cmbEntity.Size = new Size(300, 21);
            this.lblEntityValue.Location = new Point(12, 42);
            this.lblEntityValue.Size = new Size(110, 20);
            this.txtEntityValue.Location = new Point(130, 40);
            this.txtEntityValue.Size = new Size(182, 20);
            this.btnOkEntity.DialogResult = DialogResult.OK;
            this.btnOkEntity.Location = new Point(156, 72);
            this.btnOkEntity.Text = "OK";
            this.btnCancelEntity.DialogResult = DialogResult.Cancel;
            this.btnCancelEntity.Location = new Point(237, 72);
            this.btnCancelEntity.Text = "Cancel";
            this.AcceptButton = this.btnOkEntity;
            this.CancelButton = this.btnCancelEntity;
            this.ClientSize = new Size(324, 107);
            this.Controls.Add(this.cmbEntity);
            this.Controls.Add(this.lblEntityValue);
            this.Controls.Add(this.txtEntityValue);
            this.Controls.Add(this.btnOkEntity);
            this.Controls.Add(this.btnCancelEntity);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private ComboBox cmbEntity;

        private Label lblEntityValue;

        private TextBox txtEntityValue;

        private Button btnOkEntity;

        private Button btnCancelEntity;
    }
}
