/*
 * Edits the three discharge notes held in DischargeBO's shared fields. The constructor fills the
 * boxes from them, and saving copies the boxes back and closes the dialog with OK.
 */
using System;
using System.Windows.Forms;
using QuadeRo.PatientBAL;

namespace QuadeRo
{
    //Takes the discharge summary's notes into DischargeBO
    public partial class DischargeForm : Form
    {
        public DischargeForm()
        {
            InitializeComponent();
            txtDischargeTo.Text = DischargeBO.dischargeTo;
            txtCoveringNote.Text = DischargeBO.coveringNote;
            txtEndNote.Text = DischargeBO.endNote;
        }

        private void btnSaveDischarge_Click(object sender, EventArgs e)
        {
            DischargeBO.dischargeTo = txtDischargeTo.Text;
            DischargeBO.coveringNote = txtCoveringNote.Text;
            DischargeBO.endNote = txtEndNote.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
