/*
 * Edits or removes one medicine in the shared VisitBO.meds list. The constructor keeps the
 * position of the matching entry in medIndex. Save rewrites that entry's dosage and remove deletes
 * it, each closing with OK.
 */
using System;
using System.Windows.Forms;
using QuadeRo.PatientBAL;

namespace QuadeRo
{
    public partial class MedsForm : Form
    {
        private int medIndex;

        public MedsForm(string medicine)
        {
            InitializeComponent();
            //medicine is "name:dosage"; VisitBO.meds holds "mdid:name:dosage"
            for (medIndex = 0; medIndex < VisitBO.meds.Count; medIndex++)
            {
                // An entry matches when its text after the first colon equals the given
                // "name:dosage".
                if (VisitBO.meds[medIndex].ToString().Split(new char[] { ':' }, 2)[1] == medicine)
                    break;
            }
            lblMedicineName.Text = medicine.Split(':')[0];
            // The dosage is everything after the first colon, so "Aspirin:75 mg" shows "75 mg".
            txtDosage.Text = medicine.Substring(lblMedicineName.Text.Length + 1);
        }

        private void btnSaveDosage_Click(object sender, EventArgs e)
        {
            string[] med = VisitBO.meds[medIndex].ToString().Split(':');
            // The id and name are kept and only the dosage is replaced.
            VisitBO.meds[medIndex] = med[0] + ":" + med[1] + ":" + txtDosage.Text;
            this.DialogResult = DialogResult.OK;
        }

        private void btnRemoveMed_Click(object sender, EventArgs e)
        {
            VisitBO.meds.RemoveAt(medIndex);
            this.DialogResult = DialogResult.OK;
        }
    }
}
