/*
 * Checks the settings tab, the trial licence and the help menu by driving MainForm's handlers
 * through reflection. licensed() marks the licence as held and opens the form on the settings tab;
 * message box texts are read from messages, which the base class's timer fills while answering
 * each box.
 */
using System.IO;
using System.Windows.Forms;
using QuadeRo.PatientBAL;
using Xunit;

namespace QuadeRo.Tests
{
    public class Settings : Clinic
    {
        private MainForm licensed()
        {
            UserBO.numOfUses = -1;
            MainForm form = new MainForm();
            form.Show();
            control<TabControl>(form, "tabPane").SelectedTab = control<TabPage>(form, "settings");
            return form;
        }

        [Fact]
        public void clinicDetailsAreEditedAndShownAgainAfterARestart()
        {
            MainForm form = licensed();
            // At first the clinic name shows the shipped default and stays read-only until Edit is
            // clicked.
            Assert.Equal("My Clinic", control<TextBox>(form, "txtClinicName").Text);
            Assert.True(control<TextBox>(form, "txtClinicName").ReadOnly);
            click(form, "btnEditClinicDetails_Click");
            control<TextBox>(form, "txtClinicName").Text = "Rao's Clinic";
            control<RichTextBox>(form, "txtClinicAddress").Text = "12 Hill Road";
            click(form, "btnSaveClinicDetails_Click");
            Assert.True(control<TextBox>(form, "txtClinicName").ReadOnly);

            // Reloading from the database and building a second form plays the restart; both show
            // the saved details.
            BAL.returnManagementDetails();
            Assert.Equal("Rao's Clinic", UserBO.clinicName);
            Assert.Equal("12 Hill Road", control<RichTextBox>(licensed(), "txtClinicAddress").Text);
        }

        [Fact]
        public void passwordIsChangedOnlyWhenBothBoxesAgree()
        {
            MainForm form = licensed();
            // Three tries in turn: both empty, two that differ, then two that agree; only the last
            // changes the password.
            foreach (string[] passwords in new[] { new[] { "", "" }, new[] { "secret", "secrets" }, new[] { "secret", "secret" } })
            {
                control<TextBox>(form, "txtPasswordChange").Text = passwords[0];
                control<TextBox>(form, "txtPasswordChangeConfirm").Text = passwords[1];
                click(form, "btnSavePassword_Click");
            }
            Assert.Equal(new[] { "Please enter the new password", "The passwords do not match", "Password Changed" }, messages.GetRange(messages.Count - 3, 3));
            // The first item from checkLogin is 1 when the pair matches and 0 otherwise, so the
            // old password no longer works.
            Assert.Equal(1, BAL.checkLogin("doctor", "secret")[0]);
            Assert.Equal(0, BAL.checkLogin("doctor", "doctor")[0]);
            Assert.Equal("", control<TextBox>(form, "txtPasswordChange").Text);
        }

        [Fact]
        public void restoreBringsBackThePatientsAndKeepsTheClinicLoginAndLicence()
        {
            registerPatient("Asha Rao");
            BAL.registerLicence("1234-5678");
            MainForm form = licensed();
            Directory.CreateDirectory("backups");
            control<TextBox>(form, "txtBackupPath").Text = Path.GetFullPath("backups");
            click(form, "btnSaveBackup_Click");
            // Exactly one backup file is expected in the folder after one save.
            string backup = Assert.Single(Directory.GetFiles("backups", "MedisoftData*.bak"));

            // Everything after the backup: a second patient, new clinic details, a new password
            // and a new licence.
            registerPatient("Ravi Kumar");
            BAL.updateClinicDetails(new System.Collections.ArrayList { "Rao's Clinic", "12 Hill Road" });
            BAL.updatePassword("secret");
            BAL.registerLicence("8765-4321");
            control<TextBox>(form, "txtFileNameImport").Text = backup;
            click(form, "btnRestoreBackup_Click");

            Assert.Contains("Backup Restored!", messages);
            Assert.Equal(2, BAL.returnLatestPID());
            // The clinic details, password and licence set after the backup survive the restore.
            Assert.Equal(new object[] { "Rao's Clinic", "12 Hill Road" }, BAL.returnClinicDetails().ToArray());
            Assert.Equal(1, BAL.checkLogin("doctor", "secret")[0]);
            Assert.Equal("8765-4321", BAL.returnLicence());
        }

        [Fact]
        public void theTrialRefusesALicenceNumberAndGoesOn()
        {
            MainForm form = new MainForm();
            // A number and an empty box are both refused with the same message, since
            // checkValidLicence returns false for every licence.
            foreach (string licence in new[] { "1234-5678", "" })
            {
                control<TextBox>(form, "txtLicenceNumberMainForm").Text = licence;
                click(form, "btnSubmitLicenceMainForm_Click");
            }
            Assert.Equal(2, messages.FindAll(m => m == "ERROR : Please enter a Valid Licence Number").Count);
            Assert.Equal("NONE", BAL.returnLicence());
            // 29 is the trial uses left, by the scale UserBO uses; the refused numbers leave the
            // stored licence as NONE.
            Assert.Equal(29, Program.licenceState());
            Assert.Equal(4, control<TabControl>(form, "tabPane").TabPages.Count);

            Form why = null;
            // The link opens its dialog modally, so the queued answer records and closes it.
            dialogs.Enqueue(dialog =>
            {
                why = dialog;
                dialog.Close();
            });
            call(form, "linkWhyFullVersion_LinkClicked", null, null);
            Assert.IsType<WhyFullVersion>(why);
        }

        [Fact]
        public void helpShowsThePageBesideTheProgramAndAboutTheAboutScreen()
        {
            MainForm form = new MainForm();
            form.Show();
            click(form, "aboutToolStripMenuItem_Click");
            Assert.False(control<WebBrowser>(form, "webBrowserHelp").Visible);
            click(form, "helpToolStripMenuItem_Click");
            Assert.False(control<PictureBox>(form, "pictureBoxAboutScreen").Visible);
            // The help page must sit beside the program, not in the test's own folder.
            Assert.True(File.Exists(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Help.htm")));
            form.Close();
        }
    }
}
