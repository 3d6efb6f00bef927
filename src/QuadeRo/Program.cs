/*
 * Loads the management details through BAL and stores the licence state in UserBO.numOfUses. It
 * then runs MainForm.
 */
using System;
using System.Windows.Forms;
using QuadeRo.PatientBAL;

namespace QuadeRo
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            BAL.returnManagementDetails();
            UserBO.numOfUses = licenceState();
            Application.Run(new MainForm());
        }

        //-1: a valid licence, above 0: the trial's uses left, -2: unregistered
        public static int licenceState()
        {
            // A valid licence is checked first, so the trial's uses count only without one.
            if (UserActivate.checkValidLicence(BAL.returnLicence()))
                return -1;
            if (BAL.returnUses() > 0)
                return BAL.returnUses();
            return -2;
        }
    }
}
