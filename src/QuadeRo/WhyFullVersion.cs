/*
 * A fixed dialog listing what registering a licence adds.
 */
using System.Windows.Forms;

namespace QuadeRo
{
    public partial class WhyFullVersion : Form
    {
        public WhyFullVersion()
        {
            InitializeComponent();
        }
    }
}
