/*
 * Tests the visit workflow on the main form: editing a patient, recording visits with
 * investigations, results and medicines, and refusing duplicate or blank names. Dialogs opened by
 * a click are answered by callbacks queued on `dialogs` beforehand, one per dialog, in the order
 * the clicks open them. Visit contents are checked both on screen and in the static
 * `VisitBO.meds`, and reopening a visit must show what was saved.
 */
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using QuadeRo.PatientBAL;
using Xunit;

namespace QuadeRo.Tests
{
    public class Visits : Clinic
    {
        //Answers the dialog that takes a new name, or an investigation or medicine (by its place in the list) and its value.
        private void answer(string value, int choice = -1)
        {
            dialogs.Enqueue(dialog =>
            {
                if (choice >= 0)
                    control<ComboBox>(dialog, "cmbEntity").SelectedIndex = choice;
                control<TextBox>(dialog, "txtEntityValue").Text = value;
                dialog.DialogResult = DialogResult.OK;
            });
        }

        [Fact]
        public void editsAPatientAndReopensItWithTheEdit()
        {
            //where a comma separates the decimals
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            // A blood group at index 2 is expected to read back as "B+", and the latest PID
            // staying 2 shows the save updated rather than inserted.
            MainForm form = registerPatient("Asha Rao");
            click(form, "btnEditNewPatient_Click");
            Assert.False(control<TextBox>(form, "pnameTextBox_new").ReadOnly);
            control<TextBox>(form, "pnameTextBox_new").Text = "Asha R Rao";
            control<ComboBox>(form, "pBloodGroup_new").SelectedIndex = 2;
            click(form, "btnNewPatientSave_Click");
            Assert.Contains("Patient Details Updated", messages);

            MainForm reopened = new MainForm();
            call(reopened, "viewPatientDetails", "1");
            Assert.Equal("ASHA R RAO", control<TextBox>(reopened, "pnameTextBox_new").Text);
            Assert.Equal("B+", control<ComboBox>(reopened, "pBloodGroup_new").SelectedItem);
            Assert.Equal(2, BAL.returnLatestPID());

            //the patient's details seen from a visit can be edited, not saved again as a new patient
            reopened.Show();
            control<TabControl>(reopened, "tabPane").SelectedTab = control<TabPage>(reopened, "newPatient");
            click(reopened, "btnContinue_Click");
            call(reopened, "viewDetails_LinkClicked", null, null);
            Assert.True(control<Button>(reopened, "btnEditNewPatient").Visible);
            Assert.False(control<Button>(reopened, "btnNewPatientSave").Visible);

            //an edit left unsaved for a new patient
            click(reopened, "btnEditNewPatient_Click");
            call(reopened, "newpatientLinkLabel_LinkClicked", null, null);
            control<TextBox>(reopened, "pnameTextBox_new").Text = "Ravi Kumar";
            click(reopened, "btnNewPatientSave_Click");
            Assert.Equal("RAVI KUMAR", BAL.loadPatientDetails("2").name);
            reopened.Close();
        }

        [Fact]
        public void recordsVisitsWithLabsAndMedicinesAndShowsEachAgain()
        {
            MainForm form = registerPatient("Asha Rao");
            click(form, "btnContinue_Click");
            foreach (string name in new[] { "Sugar", "Haemoglobin" })
            {
                answer(name);
                click(form, "btnAddNewInvestigation_Click");
            }
            answer("Paracetamol");
            click(form, "btnAddNewMed_Click");
            answer("Amoxicillin");
            click(form, "btnAddNewMed_Click");
            // The combo lists are expected in alphabetical order. Index 0 is Haemoglobin (12.5)
            // and index 1 is Sugar (110), and likewise Amoxicillin comes before Paracetamol.
            answer("12.5", 0);
            click(form, "btnAddResult_Click");
            answer("110", 1);
            click(form, "btnAddResult_Click");
            answer("1-0-1", 1);
            click(form, "btnPrescribeMed_Click");
            answer("0-0-1", 0);
            click(form, "btnPrescribeMed_Click");
            Assert.Equal(new object[] { "Haemoglobin:12.5", "Sugar:110" }, control<ListBox>(form, "labsList").Items.Cast<object>());
            // Each entry is "number:name:dosage", numbered in prescribing order, so Paracetamol,
            // prescribed first, is 1 even though it sits second in the combo.
            Assert.Equal(new[] { "1:Paracetamol:1-0-1", "2:Amoxicillin:0-0-1" }, VisitBO.meds.ToArray());

            //Paracetamol's dosage is changed through MedsForm
            dialogs.Enqueue(meds =>
            {
                control<TextBox>(meds, "txtDosage").Text = "1-1-1";
                click(meds, "btnSaveDosage_Click");
            });
            // Selecting a medicine opens the queued MedsForm, and the list then shows
            // "name:dosage" without the number.
            control<ListBox>(form, "medsList").SelectedIndex = 0;
            Assert.Equal(new object[] { "Paracetamol:1-1-1", "Amoxicillin:0-0-1" }, control<ListBox>(form, "medsList").Items.Cast<object>());

            control<RichTextBox>(form, "pVisitdiagnosis").Text = "viral fever";
            control<TrackBar>(form, "pVisitProgressBar").Value = 7;
            Assert.Equal("7", control<Label>(form, "lblProgressScore").Text);
            control<NumericUpDown>(form, "patientFees").Value = 300;
            click(form, "btnSaveFollowUp_Click");

            // A new visit clears the labs list, and after two saved visits the latest visit ID is
            // 3.
            click(form, "btnAddNewVisit_Click");
            Assert.Empty(control<ListBox>(form, "labsList").Items);
            control<RichTextBox>(form, "pVisitdiagnosis").Text = "recovering";
            control<TextBox>(form, "pVisitPulse").Text = "72";
            click(form, "btnSaveFollowUp_Click");
            Assert.Equal(3, BAL.returnLatestVisitID());

            ListBox visits = control<ListBox>(form, "visitsList");
            Assert.Equal(new object[] { today(), today() }, visits.Items.Cast<object>());
            // Reopening the first visit shows it read-only with its fees, labs and the edited
            // dosage, and the second has its pulse and no medicines.
            visits.SelectedIndex = 0;
            Assert.Equal("viral fever", control<RichTextBox>(form, "pVisitdiagnosis").Text);
            Assert.True(control<RichTextBox>(form, "pVisitdiagnosis").ReadOnly);
            Assert.Equal(300, control<NumericUpDown>(form, "patientFees").Value);
            Assert.Equal(new object[] { "Haemoglobin:12.5", "Sugar:110" }, control<ListBox>(form, "labsList").Items.Cast<object>());
            Assert.Equal(new[] { "1:Paracetamol:1-1-1", "2:Amoxicillin:0-0-1" }, VisitBO.meds.ToArray());
            visits.SelectedIndex = 1;
            Assert.Equal("72", control<TextBox>(form, "pVisitPulse").Text);
            Assert.Empty(control<ListBox>(form, "medsList").Items);
        }

        [Fact]
        public void aNewInvestigationOrMedicineNeedsANameNotInTheList()
        {
            MainForm form = registerPatient("Asha Rao");
            foreach (string handler in new[] { "btnAddNewInvestigation_Click", "btnAddNewMed_Click" })
            {
                // For each handler, the first Sugar is added, the repeat is refused as a
                // duplicate, and the whitespace-only name counts as blank.
                foreach (string name in new[] { "Sugar", "Sugar", " " })
                {
                    answer(name);
                    click(form, handler);
                }
            }
            Assert.Equal(2, messages.FindAll(m => m == "Sugar is already in the list").Count);
            Assert.Equal(2, messages.FindAll(m => m == "Please enter the name").Count);
            // Element 1 of each loaded result holds the names, and it should hold just the one
            // Sugar.
            Assert.Single((System.Collections.ArrayList)BAL.loadTests()[1]);
            Assert.Single((System.Collections.ArrayList)BAL.loadMeds()[1]);
        }
    }
}
