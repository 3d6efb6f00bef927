/*
 * Runs the clinic's main window. The constructor trims the tabs according to the licence state in
 * UserBO.numOfUses. The user then moves from the search grid to one patient's details, from there
 * to that patient's visits, and on to writing, saving and printing a visit. Two pieces of state
 * tie these steps together: patBO, the patient in view, and the static VisitBO, which holds the
 * visit being written or the one last loaded, including its test and medicine lists as
 * "id:name:value" strings. viewFlag and updateFlag decide what the patient form does next, while
 * fee reports go through drawGraph and clinic details and the password go through BAL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using QuadeRo.PatientBAL;

namespace QuadeRo
{
    public partial class MainForm : Form
    {
        #region Form Controls
        /// <summary>
        /// The patient in view. Search replaces it with an object holding only the typed name,
        /// viewPatientDetails replaces it with the stored record, and saving the patient form
        /// replaces it with a fresh object built from the form. Visit saving, page headings and
        /// graphs read its ID and name.
        /// </summary>
        private PatientBO patBO;

        /// <summary>
        /// viewFlag turns true when viewPatientDetails loads a patient, and newPatient_Enter then
        /// skips clearing the form so the loaded details stay. updateFlag makes
        /// btnNewPatientSave_Click update the existing record rather than insert. The Edit button
        /// sets it, and refreshNewPatientForm and a finished update clear it.
        /// </summary>
        private bool viewFlag = false, updateFlag = false;

        /// <summary>
        /// Result of BAL.returnVisitsList: element 0 is the list of visit dates and element 1 the
        /// matching list of visit IDs.
        /// </summary>
        private System.Collections.ArrayList alVisitList;

        private System.Collections.ArrayList alVisit_dates;

        /// <summary>
        /// Parallel to alVisit_dates. The dates are added to visitsList in the same order, so a
        /// list box index is also an index into this list.
        /// </summary>
        private System.Collections.ArrayList alVisit_ids;

        /// <summary>
        /// Lines from BAL.returnReportDetails that sumFees reads as "pid:month-year:fees", skipping
        /// "none" entries.
        /// </summary>
        private System.Collections.ArrayList reportDetails;

        /// <summary>
        /// Lines for the page being printed; printPreview sets it before the preview asks
        /// printDocument_PrintPage to draw.
        /// </summary>
        private System.Collections.ArrayList printLines;

        private System.Windows.Forms.BindingSource testDataSetBindingSource;

        private System.Windows.Forms.BindingSource mdsoftDataSetBindingSource;

        private TabPage tabPage2;

        private LinkLabel linkLabel2;

        private Button button1;

        private Button button2;

        private DataGridView dataGridView1;

        private Label label21;

        private TextBox textBox10;

        private TabPage tabPage3;

        private TextBox textBox11;

        private Label label22;

        private LinkLabel linkLabel3;

        private ComboBox comboBox6;

        private Label label23;

        private TextBox textBox12;

        private Label label24;

        private TextBox textBox13;

        private ComboBox comboBox7;

        private Label label25;

        private Label label26;

        private NumericUpDown numericUpDown3;

        private Label label27;

        private Label label28;

        private NumericUpDown numericUpDown4;

        private Label label29;

        private TextBox textBox14;

        private Label label30;

        private ComboBox comboBox8;

        private Label label31;

        private TextBox textBox15;

        private Label label32;

        private TextBox textBox16;

        private Label label33;

        private TextBox textBox17;

        private Label label34;

        private Label label35;

        private TextBox textBox18;

        private TextBox textBox19;

        private ComboBox comboBox9;

        private Label label36;

        private Label label37;

        private TextBox textBox20;

        private DateTimePicker dateTimePicker1;

        private Label label38;

        private Label label39;

        private TextBox textBox21;

        private TabPage tabPage4;

        private ComboBox comboBox10;

        private Label label40;

        private Label label41;

        private Label label42;

        private Label label43;

        private Label label44;

        private ComboBox comboBox11;

        private Label label45;

        private TextBox textBox22;

        private Label label46;

        private LinkLabel linkLabel4;

        private ComboBox comboBox12;

        private Label label47;

        private TextBox textBox23;

        private Label label48;

        private TextBox textBox24;

        private ComboBox comboBox13;

        private Label label49;

        private Label label50;

        private NumericUpDown numericUpDown5;

        private Label label51;

        private Label label52;

        private NumericUpDown numericUpDown6;

        private Label label53;

        private TextBox textBox25;

        private Label label54;

        private ComboBox comboBox14;

        private Label label55;

        private TextBox textBox26;

        private Label label56;

        private TextBox textBox27;

        private Label label57;

        private TextBox textBox28;

        private Label label58;

        private Label label59;

        private TextBox textBox29;

        private TextBox textBox30;

        private ComboBox comboBox15;

        private Label label60;

        private Label label61;

        private TextBox textBox31;

        private DateTimePicker dateTimePicker2;

        private Label label62;

        private Label label63;

        private TextBox textBox32;

        private TabPage reports;

        private TabPage newPatient;

        private LinkLabel linknewPatient2;

        private ListBox visitsList;

        private LinkLabel viewDetails;

        private Label saveSuccess;

        private GroupBox caseTaking;

        private Label label71;

        private NumericUpDown patientFees;

        private Label label70;

        private Label lblProgressScore;

        private ListBox labsList;

        private TrackBar pVisitProgressBar;

        private RichTextBox pVisitPlan;

        private Label label68;

        private Label label67;

        private ListBox medsList;

        private Label label66;

        private RichTextBox pVisitExam;

        private Label label65;

        private RichTextBox pVisitdiagnosis;

        private Label label64;

        private Label lblLabTest;

        private Label lblPatientName;

        private Button btnSaveFollowUp;

        private Button btnContinue;

        private Button btnEditNewPatient;

        private GroupBox personalDetails;

        private TextBox pAddressState_new;

        private TextBox pAddressCountry_new;

        private Label label20;

        private Label label2;

        private TextBox pPlace_new;

        private Label label1;

        private TextBox pAddress_new;

        private TextBox pOccupation_new;

        private Label label8;

        private ComboBox pQualification_new;

        private Label label7;

        private TextBox pMobile_new;

        private Label label6;

        private TextBox pLandline_new;

        private Label label5;

        private Label label3;

        private ComboBox pgenderComboBox_new;

        private Label pgenderLabel_new;

        private Label pidLabel_new;

        private TextBox pidTextBox_new;

        private DateTimePicker pdobDateTimePicker_new;

        private Label pdateLabel_new;

        private Label pfnameLabel_new;

        private TextBox pnameTextBox_new;

        private GroupBox medicalDetails;

        private Label label9;

        private NumericUpDown pHeight_new;

        private Label label10;

        private Label label11;

        private NumericUpDown pWeight_new;

        private Label label12;

        private Label label13;

        private ComboBox pBloodGroup_new;

        private Button btnNewPatientSave;

        private TabPage searchTab;

        private LinkLabel newpatientLinkLabel;

        private Button searchButton;

        private DataGridView dataGridViewSearch;

        private Label pnameLabel_search;

        private TextBox pnameTextBox_search;

        private Label label14;

        private ComboBox comboGraphType;

        private GroupBox grpGraphParameters;

        private RadioButton radioGraphFormatMonth;

        private RadioButton radioGraphFormatYear;

        private Button btnShowGraph;

        private PictureBox pictureBox1;

        private Button btnPrintPrescription;
        
        private Button btnViewProgressGraph;

        private Button btnAddNewVisit;

        private PictureBox pictureBox2;

        private PictureBox pictureBox3;

        private PictureBox pictureBox4;

        private PictureBox pictureBox6;

        private PictureBox pictureBox5;
        
        private PictureBox pictureBox7;

        private PictureBox pictureBox8;

        private PictureBox pictureBox9;

        private RichTextBox pVisitComplaints;

        private Label label4;

        private TextBox pVisitTemperature;

        private Label label17;

        private TextBox pVisitBP;

        private Label label16;

        private Label label15;

        private TextBox pVisitPulse;

        private Button btnPrintDischarge;

        private Button btnAddResult;

        private Button btnAddNewMed;

        private Button btnPrescribeMed;

        private Button btnAddNewInvestigation;

        /// <summary>
        /// The constructor's licence check can remove pages from it, so at run time it may hold
        /// fewer pages than InitializeComponent built.
        /// </summary>
        private TabControl tabPane;

        private TabPage settings;

        private GroupBox grpBoxClinicDetails;

        private Button btnSaveClinicDetails;

        private Button btnEditClinicDetails;

        private RichTextBox txtClinicAddress;

        private Label label19;

        private TextBox txtClinicName;

        private Label label18;

        private GroupBox groupBox1;

        private Button btnSavePassword;

        private Button btnCancelPasswordChange;

        private TextBox txtPasswordChangeConfirm;

        private Label label73;

        private TextBox txtPasswordChange;

        private Label label74;

        private PictureBox pictureBox10;

        private PictureBox pictureBox11;

        private PictureBox pictureBox14;
        
        private PictureBox pictureBox12;

        private PictureBox pictureBox13;

        private TabPage help;

        private TabPage registerSoftware;

        private GroupBox grpBoxRegistration;

        private Button btnSubmitLicenceMainForm;

        private Label lblSerialKeyMainForm;

        private Label label76;

        private Label label77;

        private TextBox txtLicenceNumberMainForm;

        private Button btnCancelLicence;

        private Button btnSubmitLicence;

        private Label lblSerialKey;

        private Label label69;

        private Label label72;

        private TextBox txtLicenceNumber;

        private PictureBox pictureBox15;

        private PictureBox pictureBox16;

        private PictureBox pictureBox17;

        private PictureBox pictureBox18;

        private GroupBox groupBox2;

        private Button btnSaveBackup;

        private TextBox txtBackupPath;

        private Button btnBrowse;

        private FolderBrowserDialog folderBrowse;

        private GroupBox groupBox3;

        private Button btnBrowseImport;

        private TextBox txtFileNameImport;

        private Button btnRestoreBackup;

        private OpenFileDialog openFileDialog1;

        private GroupBox grpRegistrationInformation;

        private Label lblRegistrationInformation;

        private LinkLabel linkWhyFullVersion;

        private WebBrowser webBrowserHelp;

        private PictureBox pictureBoxAboutScreen;

        private Label label75;

        private MenuStrip menuStrip1;

        private ToolStripMenuItem aboutToolStripMenuItem;

        private ToolStripMenuItem helpToolStripMenuItem;

        private LinkLabel linkVisitWebsite;

        private Button btnAppointments;

        private Label label78;

        /// <summary>
        /// Filled by refreshTodaysAppointmentList with "pid : name (time)" lines or with a single
        /// placeholder line.
        /// </summary>
        private ListBox todaysAppointments;

        private System.ComponentModel.IContainer components = null;
        
        #endregion
        public MainForm()
        {
            // InitializeComponent must run first because it creates every control the following
            // lines touch.
            InitializeComponent();
            patBO = new PatientBO();
            // Selecting the first graph type gives btnShowGraph_Click a SelectedItem to compare
            // with "Bar Graph" even before the user picks one.
            comboGraphType.SelectedIndex = 0;
            #region Licensing Control Code
            // UserBO.numOfUses holds one of three licence states. -2 removes the five working tabs
            // and shows the registration box. A positive count is a trial that also hides
            // printing, reports and settings. -1 is a licensed copy. Any other value, zero
            // included, matches no branch and leaves every tab and button as InitializeComponent
            // made them.
            if (UserBO.numOfUses == -2)
            {
                //No Licence; NonRegistered User
                tabPane.TabPages.Remove(searchTab);
                tabPane.TabPages.Remove(newPatient);
                tabPane.TabPages.Remove(reports);
                tabPane.TabPages.Remove(settings);
                tabPane.TabPages.Remove(help);
                this.grpBoxRegistration.Show();
                this.grpRegistrationInformation.Hide();
            }
            else if (UserBO.numOfUses > 0)
            {
                //No Licence; Registered User; Trial Usage
                MessageBox.Show(BAL.returnUses() + " uses remaining. Please Register for full version");
                // The count shown comes from BAL.returnUses(), and one less is written back, so
                // each construction of the form uses up one trial run: with 5 remaining the
                // message says 5 and 4 is stored.
                BAL.registernonLicence(BAL.returnUses() - 1);
                this.btnPrintDischarge.Visible = false;
                this.btnPrintPrescription.Visible = false;
                tabPane.TabPages.Remove(reports);
                tabPane.TabPages.Remove(settings);
                this.grpRegistrationInformation.Hide();
            }
            else if (UserBO.numOfUses == -1)
            {
                //Registered User; With Licence
                this.lblRegistrationInformation.Text = "This Product is Registered to " + UserBO.clinicName + " with Licence Number : " + UserBO.licence;
                // Swapping the two group boxes shows the licence line in place of the licence
                // entry controls.
                this.grpBoxRegistration.Hide();
                this.grpRegistrationInformation.Show();
            }
            #endregion
            // The appointment list is filled once at construction; later changes show only when
            // this method is called again.
            refreshTodaysAppointmentList();
        }

        /// <summary>
        /// Looks up today's appointments by a day-month-year key and lists each one as "pid : name
        /// (time)".
        /// </summary>
        public void refreshTodaysAppointmentList()
        {
            //Refreshing today's appointments
            DateTime now = DateTime.Now;
            int pid;
            string pname, ptime;

            
                // The key is built without zero padding, so the fifth day of the third month
                // becomes "5-3-" followed by the year; stored appointment dates must use the same
                // form to be found.
                ArrayList todaysList = BAL.returnAppointmentsList(now.Day + "-" + now.Month + "-" + now.Year);
                if (todaysList.Count > 0)
                {
                    // Both branches clear the list first, so repeated calls replace the lines
                    // rather than append to them.
                    todaysAppointments.Items.Clear();
                    for (int i = 0; i < todaysList.Count; i++)
                    {
                        //This is the pid for today's list.
                        pid = int.Parse(todaysList[i].ToString().Split(',').GetValue(0).ToString());
                        // Each appointment entry is a comma-separated string. Field 0 is the
                        // patient ID, parsed as an int and used to fetch the name, and field 2 is
                        // the time; field 1 is not read here. A non-numeric field 0 makes
                        // int.Parse throw.
                        pname = BAL.returnPatientName(pid);
                        ptime = todaysList[i].ToString().Split(',').GetValue(2).ToString();
                        todaysAppointments.Items.Add(pid + " : " + pname + " (" + ptime + ")");
                    }

                }
                else
                {
                    todaysAppointments.Items.Clear();
                    todaysAppointments.Items.Add("NO APPOINTMENTS MADE FOR TODAY");
                }
          
        }
        /// <summary>
        /// Resets the patient tab to an empty, editable new-patient form with the next patient ID
        /// filled in, and hides every visit control.
        /// </summary>
        public void refreshNewPatientForm()
        {
            // The next ID goes into the existing patBO and into the ID box.
            // btnNewPatientSave_Click later parses that box, so this text is the ID the new
            // patient is saved under.
            patBO.patientID = BAL.returnLatestPID();
            pidTextBox_new.Text = patBO.patientID.ToString();
            this.pnameTextBox_new.Text = "";
            this.pdobDateTimePicker_new.Value = DateTime.Now;
            this.pPlace_new.Text = "";
            this.pAddress_new.Text = "";
            this.pAddressState_new.Text = "";
            this.pAddressCountry_new.Text = "";
            this.pLandline_new.Text = "";
            this.pMobile_new.Text = "";
            this.pOccupation_new.Text = "";
            // These defaults give each combo box a SelectedItem, which btnNewPatientSave_Click
            // reads with ToString.
            this.pgenderComboBox_new.SelectedIndex = 0;
            this.pQualification_new.SelectedIndex = 2;
            this.pBloodGroup_new.SelectedIndex = 0;
            this.pHeight_new.Value = 1;
            this.pWeight_new.Value = 0;

            this.pnameTextBox_new.ReadOnly = false;
            this.pgenderComboBox_new.Enabled = true;
            this.pPlace_new.ReadOnly = false;
            this.pAddress_new.ReadOnly = false;
            this.pAddressState_new.ReadOnly = false;
            this.pAddressCountry_new.ReadOnly = false;
            this.pLandline_new.ReadOnly = false;
            this.pMobile_new.ReadOnly = false;
            this.pOccupation_new.ReadOnly = false;
            this.pQualification_new.Enabled = true;
            this.pHeight_new.ReadOnly = false;
            this.pWeight_new.ReadOnly = false;
            this.pBloodGroup_new.Enabled = true;

            this.btnSaveFollowUp.Enabled = true;
            // Clearing updateFlag makes the next save an insert, even if the Edit button was
            // pressed for an earlier patient.
            updateFlag = false;

            // The visit widgets are cleared here too because the same case-taking group shows both
            // new and past visits.
            labsList.Items.Clear();
            medsList.Items.Clear();
            pVisitdiagnosis.Text = "";
            pVisitExam.Text = "";
            pVisitPlan.Text = "";
            pVisitProgressBar.Value = 0;
            lblProgressScore.Text = "";

            // Only the personal and medical groups and the Save button stay visible; Continue,
            // Edit and the visits list appear after a save or a load.
            btnAddNewVisit.Hide();
            caseTaking.Hide();
            personalDetails.Show();
            medicalDetails.Show();
            btnContinue.Hide();
            btnEditNewPatient.Hide();
            btnSaveFollowUp.Hide();
            visitsList.Items.Clear();
            visitsList.Hide();
            btnAddNewVisit.Hide();
            btnNewPatientSave.Show();
            viewDetails.Hide();
            linknewPatient2.Hide();
            btnAddNewInvestigation.Enabled = true;
            btnPrescribeMed.Enabled = true;
            btnAddResult.Enabled = true;
            btnAddNewMed.Enabled = true;
            patientFees.ReadOnly = false;
            pVisitProgressBar.Enabled = true;
            pVisitExam.ReadOnly = false;
            pVisitdiagnosis.ReadOnly = false;
            pVisitPlan.ReadOnly = false;
            
        }

        /// <summary>
        /// Clears the case-taking fields for a new visit and unlocks them for typing.
        /// </summary>
        public void refreshNewVisit()
        {
            pVisitComplaints.Text = "";
            pVisitPulse.Text = "";
            pVisitBP.Text = "";
            pVisitTemperature.Text = "";
            pVisitdiagnosis.Text = "";
            pVisitExam.Text = "";
            pVisitPlan.Text = "";
            // Setting the track bar to 0 raises no ValueChanged when it is already 0, so the score
            // label is cleared separately.
            pVisitProgressBar.Value = 0;
            lblProgressScore.Text = "";
            patientFees.Value = 0;
            labsList.Items.Clear();
            medsList.Items.Clear();
            // A save writes VisitBO.test and VisitBO.meds and the prescription prints them, so
            // without this clear the previous visit's entries would carry over.
            VisitBO.test.Clear();
            VisitBO.meds.Clear();
            saveSuccess.Text = "";
            setVisitReadOnly(false);
        }

        //A past visit is only viewed; a new one is written
        private void setVisitReadOnly(bool readOnly)
        {
            pVisitComplaints.ReadOnly = readOnly;
            pVisitPulse.ReadOnly = readOnly;
            pVisitBP.ReadOnly = readOnly;
            pVisitTemperature.ReadOnly = readOnly;
            pVisitdiagnosis.ReadOnly = readOnly;
            pVisitExam.ReadOnly = readOnly;
            pVisitPlan.ReadOnly = readOnly;
            pVisitProgressBar.Enabled = !readOnly;
            patientFees.ReadOnly = readOnly;
            btnAddResult.Enabled = !readOnly;
            btnAddNewInvestigation.Enabled = !readOnly;
            btnPrescribeMed.Enabled = !readOnly;
            btnAddNewMed.Enabled = !readOnly;
            // With the save button disabled in read-only mode, a viewed past visit cannot be
            // stored again as a new one.
            btnSaveFollowUp.Enabled = !readOnly;
        }

        /// <summary>
        /// Loads one patient by its ID string into patBO and shows the record locked, offering Edit
        /// and Continue as the next steps.
        /// </summary>
        public void viewPatientDetails(String id)
        {
            personalDetails.Show();
            medicalDetails.Show();
            patBO = BAL.loadPatientDetails(id);
            // With viewFlag set, selecting the patient tab afterwards no longer runs
            // refreshNewPatientForm, which would otherwise wipe the details just loaded.
            viewFlag = true;

                this.pidTextBox_new.Text = patBO.patientID.ToString();
                this.pnameTextBox_new.Text = patBO.name;
                // Gender is stored as a single char, so the combo box is matched against that
                // one-character string.
                this.pgenderComboBox_new.SelectedItem = patBO.gender.ToString();
                
                // The stored birth date is day-month-year split on '-'. Parts 2, 1 and 0 are
                // passed in that order because the DateTime constructor takes year, month, day.
                this.pdobDateTimePicker_new.Value = new DateTime(int.Parse(patBO.DOB.Split('-').GetValue(2).ToString()), int.Parse(patBO.DOB.Split('-').GetValue(1).ToString()), int.Parse(patBO.DOB.Split('-').GetValue(0).ToString()));

                this.pPlace_new.Text = patBO.place;
                this.pAddress_new.Text = patBO.address_desc;
                this.pAddressState_new.Text = patBO.state;
                this.pAddressCountry_new.Text = patBO.country;
                this.pLandline_new.Text = patBO.landlineNo;
                this.pMobile_new.Text = patBO.mobileNo;
                this.pOccupation_new.Text = patBO.occupation;
                this.pQualification_new.SelectedItem = patBO.qualification;
                // NumericUpDown.Value throws ArgumentOutOfRangeException for a stored height or
                // weight outside the control's Minimum and Maximum.
                this.pHeight_new.Value = (decimal)patBO.height;
                this.pWeight_new.Value = (decimal)patBO.weight;
                this.pBloodGroup_new.SelectedItem = patBO.bloodGroup;
                this.pnameTextBox_new.ReadOnly = true;
                this.pgenderComboBox_new.Enabled = false;
                this.pPlace_new.ReadOnly = true;
                this.pAddress_new.ReadOnly = true;
                this.pAddressState_new.ReadOnly = true;
                this.pAddressCountry_new.ReadOnly = true;
                this.pLandline_new.ReadOnly = true;
                this.pMobile_new.ReadOnly = true;
                this.pOccupation_new.ReadOnly = true;
                this.pQualification_new.Enabled = false;
                this.pHeight_new.ReadOnly = true;
                this.pWeight_new.ReadOnly = true;
                this.pBloodGroup_new.Enabled = false;
                this.newPatient.Text = "Patient Details";
                this.btnEditNewPatient.Visible = true;
                this.btnNewPatientSave.Hide();
                this.btnContinue.Visible = true;
                this.caseTaking.Hide();
                this.btnSaveFollowUp.Hide();
                this.btnAddNewVisit.Hide();
                this.visitsList.Hide();
           

        }

        /// <summary>
        /// Switches the patient tab to case-taking for patBO. It hides the patient groups, shows
        /// the visit controls and fills visitsList with the patient's visit dates.
        /// </summary>
        public void loadVisitDetails()
        {
            alVisitList = new ArrayList();
            alVisit_dates = new ArrayList();
            alVisit_ids = new ArrayList();
            // loc is the list box's own item collection, so the Add further down writes into
            // visitsList after the Clear.
            ListBox.ObjectCollection loc = this.visitsList.Items;
            personalDetails.Hide();
            medicalDetails.Hide();
            this.btnNewPatientSave.Hide();
            this.btnEditNewPatient.Hide();
            this.btnContinue.Hide();
            this.btnAddNewVisit.Show();
            this.viewDetails.Show();
            this.linknewPatient2.Show();
           
                this.viewDetails.Visible = true;
                this.caseTaking.Visible = true;
                this.btnSaveFollowUp.Visible = true;
                // The heading shows today's unpadded day-month-year date; selecting a past visit
                // replaces it with that visit's date.
                this.lblPatientName.Text = "ID:" + patBO.patientID+ "        NAME : " + patBO.name + "    " + DateTime.Today.Day + "-" + DateTime.Today.Month + "-" + DateTime.Today.Year;
                // btnSaveFollowUp_Click fetches date_id again just before inserting, so a save
                // does not depend on this value staying current.
                VisitBO.date_id = BAL.returnLatestVisitID();
                //Refresh the list of visits.
                alVisitList = BAL.returnVisitsList(patBO.patientID.ToString());
                // returnVisitsList must return two ArrayLists, dates first and IDs second; any
                // other shape fails here with InvalidCastException or an index error.
                alVisit_dates = (ArrayList)alVisitList[0];
                alVisit_ids = (ArrayList)alVisitList[1];
                visitsList.Items.Clear();
                // The list box is made visible only when there is at least one visit. With none it
                // keeps its earlier visibility, which btnContinue_Click reads to decide whether to
                // offer Add New Visit.
                if (alVisit_ids.Count > 0)
                {
                    visitsList.Visible = true;
                    for (int i = 0; i < alVisit_ids.Count; i++)
                    {

                        loc.Add(alVisit_dates[i]);
                    }
                }
                // This clear also runs after a save, so the saved visit's entries reappear only
                // through the selection that follows.
                VisitBO.test.Clear();
                VisitBO.meds.Clear();
           
        }
        /// <summary>
        /// Shows the selected past visit: loads it through BAL into VisitBO, copies every field
        /// into the case-taking controls, then locks them.
        /// </summary>
        private void visitsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the items, as loadVisitDetails does, leaves SelectedIndex at -1, and this
            // guard keeps that value from indexing alVisit_ids.
            if (visitsList.SelectedIndex < 0)
                return;
            // The handler reads the VisitBO fields straight after this call and relies on it to
            // fill them with the selected visit.
            BAL.loadVisitDetails(int.Parse(alVisit_ids[visitsList.SelectedIndex].ToString()));
            this.lblPatientName.Text = "ID:" + patBO.patientID + "        NAME : " + patBO.name + "    " + VisitBO.visitDate;
            pVisitComplaints.Text = VisitBO.complaints;
            pVisitPulse.Text = VisitBO.pulse;
            pVisitBP.Text = VisitBO.bp;
            pVisitTemperature.Text = VisitBO.temp;
            pVisitdiagnosis.Text = VisitBO.diagnosis;
            pVisitExam.Text = VisitBO.examination;
            pVisitPlan.Text = VisitBO.plan;
            // TrackBar.Value and NumericUpDown.Value throw ArgumentOutOfRangeException when the
            // stored score or fee lies outside the controls' ranges.
            pVisitProgressBar.Value = VisitBO.progressScore;
            patientFees.Value = (decimal)VisitBO.fees;
            labsList.Items.Clear();
            medsList.Items.Clear();
            // Entries are "id:name:value". Splitting into at most two parts at the first colon
            // drops the ID and keeps the rest, so "12:Haemoglobin:13.5" is shown as
            // "Haemoglobin:13.5".
            foreach (string test in VisitBO.test)
                labsList.Items.Add(test.Split(new char[] { ':' }, 2)[1]);
            foreach (string med in VisitBO.meds)
                medsList.Items.Add(med.Split(new char[] { ':' }, 2)[1]);
            saveSuccess.Text = "";
            setVisitReadOnly(true);
        }

        /// <summary>
        /// Clears and unlocks the visit form, then reloads the visit list for the same patient so a
        /// new visit can be written.
        /// </summary>
        private void btnAddNewVisit_Click(object sender, EventArgs e)
        {
            this.refreshNewVisit();
            this.loadVisitDetails();
        }

        private void btnSaveFollowUp_Click(object sender, EventArgs e)
        {
            // The visit is stamped with today's date in unpadded day-month-year form, the same
            // form the appointment key uses.
            VisitBO.visitDate = DateTime.Today.Day + "-" + DateTime.Today.Month + "-" + DateTime.Today.Year;
            VisitBO.complaints = pVisitComplaints.Text;
            VisitBO.pulse = pVisitPulse.Text;
            VisitBO.bp = pVisitBP.Text;
            VisitBO.temp = pVisitTemperature.Text;
            VisitBO.diagnosis = pVisitdiagnosis.Text;
            VisitBO.examination = pVisitExam.Text;
            VisitBO.plan = pVisitPlan.Text;
            VisitBO.progressScore = pVisitProgressBar.Value;
            // The same date_id is later passed to every addEntityValue call, so each test and
            // medicine is stored against this visit.
            VisitBO.date_id = BAL.returnLatestVisitID();

            // insertNewVisit takes the patient and the fee as a float. Entity values are stored
            // and the form reloaded only when it reports success; otherwise the typed visit stays
            // on screen and editable.
            if (BAL.insertNewVisit(patBO, (float)patientFees.Value))
            {
                // Each entry's ID is the text before the first colon, and its value comes from a
                // split limited to three parts, so a value containing colons stays whole:
                // "4:Syrup:5 ml: twice" gives ID 4 and value "5 ml: twice". The first argument is
                // true for tests and false for medicines.
                foreach (string test in VisitBO.test)
                    BAL.addEntityValue(true, int.Parse(test.Split(':')[0]), VisitBO.date_id, test.Split(new char[] { ':' }, 3)[2]);
                foreach (string med in VisitBO.meds)
                    BAL.addEntityValue(false, int.Parse(med.Split(':')[0]), VisitBO.date_id, med.Split(new char[] { ':' }, 3)[2]);

                //The saved visit shows in the list of visits, read-only
                this.loadVisitDetails();
                // Selecting the last item raises visitsList_SelectedIndexChanged, which shows that
                // visit read-only; it is the new visit when BAL returns visits oldest first. With
                // no visits returned the index is -1, which clears the selection.
                visitsList.SelectedIndex = visitsList.Items.Count - 1;
                saveSuccess.Text = "Visit Saved";
            }
            else
                MessageBox.Show("Insertion Error : Please Contact Technical Support!");
        }

        /// <summary>
        /// Keeps the score label in step with the track bar.
        /// </summary>
        private void pVisitProgressBar_ValueChanged(object sender, EventArgs e)
        {
            lblProgressScore.Text = pVisitProgressBar.Value.ToString();
        }

        //Adds an investigation's result or a medicine's dosage to the visit as "id:name:value"
        private void addVisitEntity(bool lab)
        {
            // The picker gets a caption for the value ("Result" or "Dosage") and its choices from
            // BAL.loadTests or BAL.loadMeds. A cancelled dialog or a null entry adds nothing. The
            // full entry goes into the VisitBO list that a save reads, and the list box shows it
            // without the leading ID.
            EntityValueForm picker = new EntityValueForm(lab ? "Result" : "Dosage", lab ? BAL.loadTests() : BAL.loadMeds());
            if (picker.ShowDialog(this) == DialogResult.OK && picker.entry() != null)
            {
                (lab ? VisitBO.test : VisitBO.meds).Add(picker.entry());
                (lab ? labsList : medsList).Items.Add(picker.entry().Split(new char[] { ':' }, 2)[1]);
            }
        }

        private void btnAddResult_Click(object sender, EventArgs e)
        {
            // true selects the investigation list and labsList.
            addVisitEntity(true);
        }

        private void btnPrescribeMed_Click(object sender, EventArgs e)
        {
            // false selects the medicine list and medsList.
            addVisitEntity(false);
        }

        //Adds a new investigation or medicine to the list to choose from
        private void addNewEntityName(bool lab)
        {
            // The dialog gets no list here, and only its value() is read afterwards. Cancel
            // returns without a message. An empty name, or one BAL reports as a duplicate, is
            // refused with a message, and only other names reach addNewEntity. The flag is the
            // first argument of checkDuplicateEntities but the last of addNewEntity.
            EntityValueForm newName = new EntityValueForm(lab ? "New Investigation" : "New Medicine", null);
            if (newName.ShowDialog(this) != DialogResult.OK)
                return;
            string name = newName.value();
            if (name == "")
                MessageBox.Show("Please enter the name");
            else if (BAL.checkDuplicateEntities(lab, name))
                MessageBox.Show(name + " is already in the list");
            else
                BAL.addNewEntity(name, lab);
        }

        private void btnAddNewInvestigation_Click(object sender, EventArgs e)
        {
            addNewEntityName(true);
        }

        private void btnAddNewMed_Click(object sender, EventArgs e)
        {
            addNewEntityName(false);
        }

        /// <summary>
        /// Plots the patient's progress score for each visit as a line graph in a new dialog.
        /// </summary>
        private void btnViewProgressGraph_Click(object sender, EventArgs e)
        {
            ArrayList scores = BAL.returnProgressScores(patBO.patientID);
            string[] visits = new string[scores.Count];
            float[] values = new float[scores.Count];
            for (int i = 0; i < scores.Count; i++)
            {
                visits[i] = "Visit " + (i + 1);
                // Each score is parsed from its text with float.Parse under the current culture
                // and labelled "Visit 1", "Visit 2" and so on, in the order BAL returns them.
                values[i] = float.Parse(scores[i].ToString());
            }
            Form progressGraph = new Form();
            progressGraph.Text = "Progress : " + patBO.name;
            progressGraph.ClientSize = new Size(640, 400);
            // The bitmap is drawn at the window's client size so it fills the background exactly;
            // with no scores, drawGraph writes "Nothing to show".
            progressGraph.BackgroundImage = drawGraph(640, 400, "Progress score of each visit", visits, values, false);
            progressGraph.ShowDialog(this);
        }

        /// <summary>
        /// Sums all fees by month or by year and draws them into pictureBox1, as bars when "Bar
        /// Graph" is chosen and as a line otherwise.
        /// </summary>
        private void btnShowGraph_Click(object sender, EventArgs e)
        {
            reportDetails = BAL.returnReportDetails();
            SortedDictionary<int, float> fees = sumFees(reportDetails, radioGraphFormatMonth.Checked);
            string[] periods = new string[fees.Count];
            int i = 0;
            // SortedDictionary yields keys in ascending order, and month keys are year*100+month,
            // so periods come out in time order. A month key is shown back as month-year: 200007
            // becomes "7-2000". fees.Values comes from the same dictionary, so it lines up with
            // these labels.
            foreach (int period in fees.Keys)
                periods[i++] = radioGraphFormatMonth.Checked ? period % 100 + "-" + period / 100 : period.ToString();
            pictureBox1.Image = drawGraph(pictureBox1.Width, pictureBox1.Height, "Fees by " + (radioGraphFormatMonth.Checked ? "month" : "year"), periods, fees.Values.ToArray(), comboGraphType.SelectedItem.ToString() == "Bar Graph");
        }

        //Sums BAL.returnReportDetails' "pid:month-year:fees" lines by year*100+month, or by year
        public static SortedDictionary<int, float> sumFees(ArrayList details, bool byMonth)
        {
            // Works on the list alone and touches no control. Part 1 of each line is "month-year"
            // and part 2 the fee. TryGetValue leaves fee at 0 for a new period, so the first line
            // of a period starts its total. "3:7-2000:150" and "5:7-2000:200" give 350 under key
            // 200007 by month, or under 2000 by year. A line missing these parts, or with
            // non-numeric ones, makes the indexing or parsing throw.
            SortedDictionary<int, float> fees = new SortedDictionary<int, float>();
            foreach (string detail in details)
            {
                if (detail == "none")
                    continue;
                string[] monthYear = detail.Split(':')[1].Split('-');
                int period = byMonth ? int.Parse(monthYear[1]) * 100 + int.Parse(monthYear[0]) : int.Parse(monthYear[1]);
                float fee;
                fees.TryGetValue(period, out fee);
                fees[period] = fee + float.Parse(detail.Split(':')[2]);
            }
            return fees;
        }

        //Draws values as bars, or as points joined by a line, over their labels
        public static Bitmap drawGraph(int width, int height, string title, string[] labels, float[] values, bool bars)
        {
            // The caller owns the returned bitmap; only the Graphics object is disposed here. The
            // axes meet 40 pixels from the left and 30 above the bottom, run up to 50 from the
            // top, and end 10 from the right edge.
            Bitmap graph = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(graph))
            {
                g.Clear(Color.White);
                g.DrawString(values.Length == 0 ? "Nothing to show" : title, Control.DefaultFont, Brushes.Black, 10, 10);
                int left = 40, top = 50, bottom = height - 30;
                g.DrawLine(Pens.Black, left, top, left, bottom);
                g.DrawLine(Pens.Black, left, bottom, width - 10, bottom);
                // max is at least 1, which avoids dividing by zero on an empty or all-zero series;
                // values below 1 are then scaled against 1.
                float max = values.Length == 0 ? 1 : Math.Max(values.Max(), 1);
                // Each value gets an equal slot along the axis and sits at the slot's middle. At
                // width 640 the axis spans 590, so 4 values give a step of 147.5 and put the first
                // point at x 113.75. At height 400 the plot spans 320 pixels, so a value of 5
                // against a max of 10 lands at y 210.
                float step = (width - 10 - left) / (float)Math.Max(values.Length, 1);
                PointF previous = PointF.Empty;
                for (int i = 0; i < values.Length; i++)
                {
                    PointF point = new PointF(left + step * i + step / 2, bottom - (bottom - top) * values[i] / max);
                    // Bars are half a slot wide, centred on the point and reaching down to the
                    // axis. The line form draws an 8-pixel dot and, from the second value on,
                    // joins it to the previous point.
                    if (bars)
                        g.FillRectangle(Brushes.SteelBlue, point.X - step / 4, point.Y, step / 2, bottom - point.Y);
                    else
                    {
                        g.FillEllipse(Brushes.SteelBlue, point.X - 4, point.Y - 4, 8, 8);
                        if (i > 0)
                            g.DrawLine(Pens.SteelBlue, previous, point);
                        previous = point;
                    }
                    // The value is written just above its point and the label below the axis, so
                    // labels needs at least as many entries as values.
                    g.DrawString(values[i].ToString(), Control.DefaultFont, Brushes.Black, point.X - 10, point.Y - 18);
                    g.DrawString(labels[i], Control.DefaultFont, Brushes.Black, point.X - 20, bottom + 5);
                }
            }
            return graph;
        }

        //The clinic, the patient and the date, as a printed page begins
        private ArrayList pageHeading(string date)
        {
            // The heading starts with the lines BAL.returnClinicDetails returns. It then appends
            // to that same list a blank line, the patient line, the date line and another blank
            // line.
            ArrayList lines = BAL.returnClinicDetails();
            lines.Add("");
            lines.Add("Patient : " + patBO.name + "    ID : " + patBO.patientID);
            lines.Add("Date : " + date);
            lines.Add("");
            return lines;
        }

        /// <summary>
        /// Builds the prescription page for today's date: the heading, "Rx", then one "name :
        /// value" line per entry in VisitBO.meds.
        /// </summary>
        public ArrayList prescriptionLines()
        {
            ArrayList lines = pageHeading(DateTime.Today.Day + "-" + DateTime.Today.Month + "-" + DateTime.Today.Year);
            lines.Add("Rx");
            // "4:Syrup:5 ml" prints as "Syrup : 5 ml". The page shows whatever VisitBO.meds holds
            // when the button is pressed: entries added for the visit being written, or whatever
            // BAL.loadVisitDetails left there for a selected visit.
            foreach (string med in VisitBO.meds)
                lines.Add(med.Split(':')[1] + " : " + med.Split(new char[] { ':' }, 3)[2]);
            return lines;
        }

        public ArrayList dischargeLines()
        {
            // The page is dated with VisitBO.visitDate, the visit last saved or selected. It reads
            // DischargeBO's destination and notes, so btnPrintDischarge_Click builds it only after
            // the discharge dialog closes with OK.
            ArrayList lines = pageHeading(VisitBO.visitDate);
            lines.Add("DISCHARGE SUMMARY");
            lines.Add("Diagnosis : " + VisitBO.diagnosis);
            lines.Add("Discharged to : " + DischargeBO.dischargeTo);
            lines.Add("");
            lines.Add(DischargeBO.coveringNote);
            lines.Add("");
            lines.Add(DischargeBO.endNote);
            return lines;
        }

        private void printPreview(ArrayList lines)
        {
            // printLines is set before the document is made because the PrintPage handler reads
            // this field, not a parameter, when the preview renders. Each call makes a new
            // PrintDocument, so one handler is attached per document.
            printLines = lines;
            PrintDocument document = new PrintDocument();
            document.PrintPage += new PrintPageEventHandler(this.printDocument_PrintPage);
            PrintPreviewDialog preview = new PrintPreviewDialog();
            preview.Document = document;
            preview.Text = "Print Preview";
            preview.ClientSize = new Size(700, 680);
            preview.PrintPreviewControl.Zoom = 0.75;
            preview.ShowDialog(this);
        }

        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The whole text is drawn in one DrawString call, wrapped to the page margins.
            // HasMorePages is never set, so every document is a single page and lines that do not
            // fit are cut off.
            using (Font font = new Font(FontFamily.GenericSansSerif, 12))
                e.Graphics.DrawString(String.Join("\n", printLines.ToArray()), font, Brushes.Black, e.MarginBounds);
        }

        private void btnPrintPrescription_Click(object sender, EventArgs e)
        {
            printPreview(prescriptionLines());
        }

        private void btnPrintDischarge_Click(object sender, EventArgs e)
        {
            // A cancelled discharge dialog stores and prints nothing; on OK, BAL.updateDischarge
            // runs before the preview.
            if (new DischargeForm().ShowDialog(this) == DialogResult.OK)
            {
                BAL.updateDischarge();
                printPreview(dischargeLines());
            }
        }

        /// <summary>
        /// Reloads clinic details from BAL, element 0 as the name and element 1 as the address, and
        /// returns the settings to view mode with only Edit enabled.
        /// </summary>
        private void showClinicDetails()
        {
            ArrayList clinicDetails = BAL.returnClinicDetails();
            txtClinicName.Text = clinicDetails[0].ToString();
            txtClinicAddress.Text = clinicDetails[1].ToString();
            txtClinicName.ReadOnly = true;
            txtClinicAddress.ReadOnly = true;
            btnEditClinicDetails.Enabled = true;
            btnSaveClinicDetails.Enabled = false;
        }

        private void btnEditClinicDetails_Click(object sender, EventArgs e)
        {
            // Unlocks both fields and swaps which of Edit and Save is enabled.
            txtClinicName.ReadOnly = false;
            txtClinicAddress.ReadOnly = false;
            btnEditClinicDetails.Enabled = false;
            btnSaveClinicDetails.Enabled = true;
        }

        private void btnSaveClinicDetails_Click(object sender, EventArgs e)
        {
            // The list is built in the order showClinicDetails reads, name then address. The
            // reload afterwards shows what BAL stored and locks the fields again.
            ArrayList clinicDetails = new ArrayList();
            clinicDetails.Add(txtClinicName.Text);
            clinicDetails.Add(txtClinicAddress.Text);
            BAL.updateClinicDetails(clinicDetails);
            showClinicDetails();
        }

        private void btnSavePassword_Click(object sender, EventArgs e)
        {
            // An empty password or a mismatched confirmation is refused with a message. After a
            // change, the cancel handler is reused to clear both boxes.
            if (txtPasswordChange.Text == "")
                MessageBox.Show("Please enter the new password");
            else if (txtPasswordChange.Text != txtPasswordChangeConfirm.Text)
                MessageBox.Show("The passwords do not match");
            else
            {
                BAL.updatePassword(txtPasswordChange.Text);
                MessageBox.Show("Password Changed");
                btnCancelPasswordChange_Click(sender, e);
            }
        }

        private void btnCancelPasswordChange_Click(object sender, EventArgs e)
        {
            txtPasswordChange.Clear();
            txtPasswordChangeConfirm.Clear();
        }

        private void btnEditNewPatient_Click(object sender, EventArgs e)
        {
            // Unlocks the patient fields for correction. The ID text is not touched, so the update
            // below keeps the same patient ID.
            this.pnameTextBox_new.ReadOnly = false;
            this.pgenderComboBox_new.Enabled = true;
            this.pPlace_new.ReadOnly = false;
            this.pAddress_new.ReadOnly = false;
            this.pAddressState_new.ReadOnly = false;
            this.pAddressCountry_new.ReadOnly = false;
            this.pLandline_new.ReadOnly = false;
            this.pMobile_new.ReadOnly = false;
            this.pOccupation_new.ReadOnly = false;
            this.pQualification_new.Enabled = true;
            this.pHeight_new.ReadOnly = false;
            this.pWeight_new.ReadOnly = false;
            this.pBloodGroup_new.Enabled = true;
            this.btnEditNewPatient.Hide();
            this.btnContinue.Hide();
            this.btnNewPatientSave.Show();
            // With updateFlag set, the next save calls updatePatientDetails instead of inserting a
            // new patient.
            updateFlag = true;
        }

        private void newpatientLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // SelectTab raises tabPane_Selected, which refreshes only while viewFlag is false, so
            // the refresh after it clears the form in both cases. The title is set back because
            // loading or saving a patient renames the tab "Patient Details".
            tabPane.SelectTab(newPatient);
            refreshNewPatientForm();
            newPatient.Text = "New Patient";
        }

        private void searchButton_Click(object sender, EventArgs e)
        {
            loadPatientInfo();
        }

        private void pnameTextBox_search_TextChanged(object sender, EventArgs e)
        {
            // Every change to the search text rebuilds the grid, so typing queries BAL once per
            // keystroke.
            loadPatientInfo();
        }

        private void loadPatientInfo()
        {
            // Rebuilds the three grid columns on each call. Their DataPropertyName values must
            // match column names in the table BindSearchGrid returns, and AutoGenerateColumns is
            // off, so no other columns appear. The columns share one cell template, which each
            // column copies for its cells.
            dataGridViewSearch.Columns.Clear();
            DataGridViewCell cell = new DataGridViewTextBoxCell();
            DataGridViewColumn column1 = new DataGridViewColumn();
            column1.CellTemplate = cell;
            column1.DataPropertyName = "pid";
            column1.HeaderText = "Patient ID";
            column1.Width = 50;

            DataGridViewColumn column2 = new DataGridViewColumn();
            column2.CellTemplate = cell;
            column2.DataPropertyName = "name";
            column2.HeaderText = "Name";
            column2.Width = 200;

            DataGridViewColumn column3 = new DataGridViewColumn();
            column3.CellTemplate = cell;
            column3.DataPropertyName = "birth";
            column3.HeaderText = "DOB";
            column3.Width = 100;

            dataGridViewSearch.Columns.Add(column1);
            dataGridViewSearch.Columns.Add(column2);
            dataGridViewSearch.Columns.Add(column3);

            // patBO is replaced by an object holding only the typed name as the search criterion,
            // so any patient in view is dropped from patBO.
            patBO = new PatientBO();
            patBO.name = pnameTextBox_search.Text;
            dataGridViewSearch.AutoGenerateColumns = false;
            dataGridViewSearch.DataSource = BAL.BindSearchGrid(patBO).DefaultView;
        }

        private void dataGridViewSearch_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            patBO = new PatientBO();
            // Cell 0 is the Patient ID column, added first. viewPatientDetails runs before
            // SelectTab, so viewFlag is already set when tabPane_Selected fires and the loaded
            // details are not cleared.
            viewPatientDetails(this.dataGridViewSearch.CurrentRow.Cells[0].Value.ToString());
            tabPane.SelectTab(newPatient);
        }
        private void newPatient_Click(object sender, EventArgs e)
        {

        }

        private void pidLabel_new_Click(object sender, EventArgs e)
        {

        }

        private void pidTextBox_new_TextChanged(object sender, EventArgs e)
        {

        }

        private void btnNewPatientSave_Click(object sender, EventArgs e)
        {
            patBO = new PatientBO();
            // The ID comes from the ID box, filled by refreshNewPatientForm or viewPatientDetails;
            // int.Parse throws on non-numeric text.
            patBO.patientID = int.Parse(pidTextBox_new.Text.ToString());
            patBO.name = pnameTextBox_new.Text.ToUpper();
            // Names are stored upper-cased ("ann" becomes "ANN"). An empty name, or one containing
            // '%' or '!', is refused and nothing is saved.
            if (patBO.name == "" || patBO.name.Contains("%") || patBO.name.Contains("!"))
                MessageBox.Show("Please enter the proper name of the patient");
            else
            {
                // Only the first character of the selected gender text is kept, matching the
                // single char that viewPatientDetails turns back into the combo box selection.
                patBO.gender = (char)pgenderComboBox_new.SelectedItem.ToString().ToCharArray().GetValue(0);
                // The birth date is written as unpadded day-month-year, the form
                // viewPatientDetails splits on '-'.
                patBO.DOB = pdobDateTimePicker_new.Value.Day + "-" + pdobDateTimePicker_new.Value.Month + "-" + pdobDateTimePicker_new.Value.Year;
                patBO.address_desc = pAddress_new.Text;
                patBO.place = pPlace_new.Text;
                patBO.state = pAddressState_new.Text;
                patBO.country = pAddressCountry_new.Text;
                patBO.landlineNo = pLandline_new.Text;
                patBO.mobileNo = pMobile_new.Text;
                patBO.occupation = pOccupation_new.Text;
                // Qualification and blood group need a selected item, which refreshNewPatientForm
                // or viewPatientDetails has set.
                patBO.qualification = pQualification_new.SelectedItem.ToString();
                patBO.height = float.Parse(pHeight_new.Value.ToString());
                patBO.weight = float.Parse(pWeight_new.Value.ToString());
                patBO.bloodGroup = pBloodGroup_new.SelectedItem.ToString();

                this.pnameTextBox_new.ReadOnly = true;
                this.pgenderComboBox_new.Enabled = false;
                this.pPlace_new.ReadOnly = true;
                this.pAddress_new.ReadOnly = true;
                this.pAddressState_new.ReadOnly = true;
                this.pAddressCountry_new.ReadOnly = true;
                this.pLandline_new.ReadOnly = true;
                this.pMobile_new.ReadOnly = true;
                this.pOccupation_new.ReadOnly = true;
                this.pQualification_new.Enabled = false;
                this.pHeight_new.ReadOnly = true;
                this.pWeight_new.ReadOnly = true;
                this.pBloodGroup_new.Enabled = false;
                this.newPatient.Text = "Patient Details";
                this.btnEditNewPatient.Visible = true;
                btnNewPatientSave.Hide();
                btnContinue.Visible = true;

                // updateFlag picks insert or update. It is cleared after an update so that a later
                // save on a fresh form inserts.
                if (!updateFlag)
                {
                    if (BAL.insertNewPatient(patBO))
                        MessageBox.Show("New Patient Inserted");
                    else
                        MessageBox.Show("Insertion Error : Please Contact Technical Support!");

                }
                else
                {
                    if (BAL.updatePatientDetails(patBO))
                        MessageBox.Show("Patient Details Updated");
                    else
                        MessageBox.Show("Update Error : Please Contact Technical Support!");
                    updateFlag = false;
                }
            }
            
        }

        private void newPatient_Enter(object sender, EventArgs e)
        {
            // The form is cleared only when no patient has been loaded by viewPatientDetails.
            if(!viewFlag)
            refreshNewPatientForm();
        }

        /// <summary>
        /// Selecting the settings tab reloads clinic details every time, which discards unsaved
        /// edits there.
        /// </summary>
        private void tabPane_Selected(object sender, TabControlEventArgs e)
        {
            //Mono raises a tab page's Enter on every focus change inside it, so the page's refresh follows its selection
            if (e.TabPage == newPatient)
                newPatient_Enter(sender, e);
            else if (e.TabPage == settings)
                showClinicDetails();
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            // Moves from patient details to case-taking with an empty new visit. If the patient
            // has no past visits the list stays hidden, and Add New Visit is hidden too because
            // the blank form is already the new visit.
            this.refreshNewVisit();
            this.loadVisitDetails();
            if(!visitsList.Visible){
                btnAddNewVisit.Hide();
            }
        }


        private void viewDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Returns from case-taking to the locked patient record without reloading it, offering
            // Edit and Continue again.
            personalDetails.Visible = true;
            medicalDetails.Visible = true;
            this.btnNewPatientSave.Visible = false;
            caseTaking.Hide();
            btnSaveFollowUp.Hide();
            this.btnEditNewPatient.Visible = true;
            this.btnSaveFollowUp.Hide();
            this.btnContinue.Show();
            visitsList.Hide();
            btnAddNewVisit.Hide();
        }   

    }
}
