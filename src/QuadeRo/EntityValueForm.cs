using System.Collections;
using System.Windows.Forms;

namespace QuadeRo
{
    //Picks an investigation or a medicine (BAL.loadTests or loadMeds: its ids, then its names) and takes its value;
    //with no list it only takes a new name.
    public partial class EntityValueForm : Form
    {
        private ArrayList ids;

        public EntityValueForm(string valueName, ArrayList entities)
        {
            InitializeComponent();
            this.Text = valueName;
            lblEntityValue.Text = valueName;
            if (entities == null)
            {
                cmbEntity.Hide();
                return;
            }
            ids = (ArrayList)entities[0];
            cmbEntity.Items.AddRange(((ArrayList)entities[1]).ToArray());
            if (cmbEntity.Items.Count > 0)
                cmbEntity.SelectedIndex = 0;
        }

        public string value()
        {
            return txtEntityValue.Text.Trim();
        }

        //"id:name:value" of the chosen investigation or medicine, or null when none is chosen
        public string entry()
        {
            if (cmbEntity.SelectedIndex < 0)
                return null;
            return ids[cmbEntity.SelectedIndex] + ":" + cmbEntity.SelectedItem + ":" + value();
        }
    }
}
