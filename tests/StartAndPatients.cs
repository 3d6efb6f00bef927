/*
 * Drives the main and appointment forms and the BAL calls they rest on, checking licence states,
 * patient registration, search, appointments and login. Each test builds forms itself and reads
 * their private controls through the `control` helper. It checks the shown texts against
 * `messages`. State lives in static fields such as `UserBO.numOfUses` and `UserBO.securityAns` and
 * in `CultureInfo.CurrentCulture`, so the steps inside a test must run in the order written.
 */
using System.Collections;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using QuadeRo.PatientBAL;
using Xunit;

namespace QuadeRo.Tests
{
    public class StartAndPatients : Clinic
    {
        [Fact]
        public void startsInTheStateTheLicenceAllows()
        {
            // The count is read before any form exists, so the remaining-uses message at
            // construction still shows 30 while `returnUses` afterwards gives 29.
            Assert.Equal(30, UserBO.numOfUses);
            MainForm trial = new MainForm();
            Assert.Contains("30 uses remaining. Please Register for full version", messages);
            Assert.Equal(29, BAL.returnUses());
            Assert.False(control<Button>(trial, "btnPrintPrescription").Visible);
            Assert.Equal(new[] { "searchTab", "newPatient", "registerSoftware", "help" }, tabs(trial));

            // The state this call leaves, -2, is copied into `numOfUses` so the next form reads it
            // and offers only the registration tab.
            BAL.registernonLicence(0);
            Assert.Equal(-2, Program.licenceState());
            UserBO.numOfUses = Program.licenceState();
            Assert.Equal(new[] { "registerSoftware" }, tabs(new MainForm()));

            //a stored licence number that the activation refuses gives no licence
            BAL.registerLicence("1234-5678");
            Assert.Equal(-2, Program.licenceState());

            // `returnManagementDetails` has to run before the form is built, since the label text
            // combines the loaded clinic name with the licence number stored above.
            UserBO.numOfUses = -1;
            BAL.returnManagementDetails();
            MainForm licensed = new MainForm();
            Assert.Equal(6, tabs(licensed).Length);
            Assert.Equal("This Product is Registered to My Clinic with Licence Number : 1234-5678", control<Label>(licensed, "lblRegistrationInformation").Text);
        }

        /// <summary>
        /// Maps each page to the name of the field it is, comparing by reference, and falls back to
        /// the page's Text for any other page, giving arrays that compare in tab order.
        /// </summary>
        private static string[] tabs(MainForm form)
        {
            TabControl.TabPageCollection pages = control<TabControl>(form, "tabPane").TabPages;
            string[] names = new string[pages.Count];
            for (int i = 0; i < pages.Count; i++)
                names[i] = pages[i] == control<TabPage>(form, "searchTab") ? "searchTab" : pages[i] == control<TabPage>(form, "newPatient") ? "newPatient" : pages[i] == control<TabPage>(form, "registerSoftware") ? "registerSoftware" : pages[i] == control<TabPage>(form, "help") ? "help" : pages[i].Text;
            return names;
        }

        [Fact]
        public void registersAPatientAndRefusesAnImproperName()
        {
            //where a comma separates the decimals
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            registerPatient("Asha D'Souza");
            Assert.Contains("New Patient Inserted", messages);
            PatientBO patient = BAL.loadPatientDetails("1");
            Assert.Equal("ASHA D'SOUZA", patient.name);
            Assert.Equal('F', patient.gender);
            Assert.Equal(160.5f, patient.height);
            // The value stays 2 through the three refused names below, so none of them took an ID.
            Assert.Equal(2, BAL.returnLatestPID());

            // The apostrophe above is accepted, while an empty name, a percent sign and an
            // exclamation mark are each refused once.
            registerPatient("");
            registerPatient("50% off");
            registerPatient("Hey!");
            Assert.Equal(3, messages.FindAll(m => m == "Please enter the proper name of the patient").Count);
            Assert.Equal(2, BAL.returnLatestPID());
        }

        [Fact]
        public void searchFindsAPatientByNameAndOpensIt()
        {
            registerPatient("Asha Rao");
            registerPatient("Ravi Kumar");
            MainForm form = new MainForm();
            // Both names contain "ra", yet only RAVI KUMAR is expected, so the filter matches the
            // start of the name, ignoring case.
            control<TextBox>(form, "pnameTextBox_search").Text = "ra";
            DataView found = (DataView)control<DataGridView>(form, "dataGridViewSearch").DataSource;
            Assert.Single(found);
            Assert.Equal("RAVI KUMAR", found[0]["name"]);

            // The pid goes in as a string, and the details open read-only.
            call(form, "viewPatientDetails", found[0]["pid"].ToString());
            Assert.Equal("RAVI KUMAR", control<TextBox>(form, "pnameTextBox_new").Text);
            Assert.True(control<TextBox>(form, "pnameTextBox_new").ReadOnly);
        }

        [Fact]
        public void appointmentsAreAddedListedCancelledAndShownForToday()
        {
            registerPatient("Asha Rao");
            Appointments appointments = new Appointments();
            control<TextBox>(appointments, "txtAppointmentPatientID").Text = "1";
            control<DateTimePicker>(appointments, "dtpAppointmentTime").Value = System.DateTime.Today.AddHours(9.5);
            control<TextBox>(appointments, "txtAppointmentComment").Text = "fever review";
            click(appointments, "btnAddAppointment_Click");
            ListBox listed = control<ListBox>(appointments, "lstAppointments");
            // The appointment list shows "id : NAME (HH:mm) comment", and today's list on the main
            // form leaves out the comment.
            Assert.Equal("1 : ASHA RAO (09:30) fever review", listed.Items[0]);

            MainForm form = new MainForm();
            ListBox todays = control<ListBox>(form, "todaysAppointments");
            Assert.Equal("1 : ASHA RAO (09:30)", todays.Items[0]);
            todays.SelectedIndex = 0;
            Assert.Equal("ASHA RAO", control<TextBox>(form, "pnameTextBox_new").Text);

            listed.SelectedIndex = 0;
            click(appointments, "btnCancelAppointment_Click");
            Assert.Empty(listed.Items);
            // Cancelling removes the entry from both the list box and the store.
            Assert.Empty(BAL.returnAppointmentsList(today()));

            //the line that says there are none opens no patient
            form = new MainForm();
            control<ListBox>(form, "todaysAppointments").SelectedIndex = 0;
            Assert.Equal("", control<TextBox>(form, "pnameTextBox_new").Text);
        }

        [Fact]
        public void anAppointmentNeedsTheIdOfAPatient()
        {
            registerPatient("Asha Rao");
            Appointments appointments = new Appointments();
            // Blank and non-numeric IDs each give the ID prompt, while an unknown number gives its
            // own message.
            foreach (string id in new[] { "", "one", "7" })
            {
                control<TextBox>(appointments, "txtAppointmentPatientID").Text = id;
                click(appointments, "btnAddAppointment_Click");
            }
            Assert.Equal(2, messages.FindAll(m => m == "Please enter the ID of the patient").Count);
            Assert.Contains("There is no patient with ID 7", messages);
            Assert.Empty(BAL.returnAppointmentsList(today()));
        }

        [Fact]
        public void loginSecurityAndFirstTimeCalls()
        {
            // The result is an int array whose first element is 0 for a wrong password or an
            // unknown user.
            Assert.Equal(new[] { 1, 1, 1 }, BAL.checkLogin("doctor", "doctor"));
            Assert.Equal(0, BAL.checkLogin("doctor", "wrong")[0]);
            Assert.Equal(0, BAL.checkLogin("nobody", "doctor")[0]);

            Assert.True(BAL.checkUsernameSecurity("doctor"));
            Assert.False(BAL.checkUsernameSecurity("nobody"));
            // Checking "doctor" again after "nobody" makes it the last name checked when the
            // security details are loaded.
            BAL.checkUsernameSecurity("doctor");
            BAL.returnSecurityDetails();
            Assert.Equal("school", UserBO.securityAns);
            Assert.Equal("doctor", BAL.returnPassword());

            // The call with false changes what a later call with true reports.
            Assert.True(BAL.isFirstTime(true));
            BAL.isFirstTime(false);
            Assert.False(BAL.isFirstTime(true));
        }
    }
}
