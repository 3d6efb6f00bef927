/*
 * Drives MainForm as a licensed user through handlers and private controls reached by reflection,
 * checking the progress graph, fee sums, prescription and discharge printing. Modal windows are
 * answered by actions queued in dialogs, which the base class's timer dequeues while the opening
 * click still runs, so each answer is queued before its click.
 */
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using QuadeRo.PatientBAL;
using Xunit;

namespace QuadeRo.Tests
{
    //Printing and reports are licensed: each test sets the licence state itself.
    public class Reports : Clinic
    {
        public Reports()
        {
            UserBO.numOfUses = -1;
        }

        /// <summary>
        /// Adds and saves one visit with the given progress, a fixed diagnosis and a fee of 100.5;
        /// later checks look for that diagnosis and that fee.
        /// </summary>
        private static void recordVisit(MainForm form, int progress, string date = null)
        {
            click(form, "btnAddNewVisit_Click");
            control<TrackBar>(form, "pVisitProgressBar").Value = progress;
            control<RichTextBox>(form, "pVisitdiagnosis").Text = "viral fever";
            control<NumericUpDown>(form, "patientFees").Value = 100.5m;
            click(form, "btnSaveFollowUp_Click");
        }

        //The highest row of the graph's colour in a column of the picture
        private static int top(Bitmap graph, int x)
        {
            for (int y = 0; y < graph.Height; y++)
                if (graph.GetPixel(x, y).ToArgb() == Color.SteelBlue.ToArgb())
                    return y;
            // A column without the colour reads as the picture's height, below any drawn row.
            return graph.Height;
        }

        [Fact]
        public void progressGraphRisesAndFallsWithTheVisits()
        {
            MainForm form = registerPatient("Asha Rao");
            click(form, "btnContinue_Click");
            foreach (int progress in new[] { 3, 8, 5 })
                recordVisit(form, progress);
            Bitmap graph = null;
            // The graph window is modal, so its picture is taken and the window closed from the
            // queued answer; the click returns only afterwards.
            dialogs.Enqueue(window =>
            {
                graph = (Bitmap)window.BackgroundImage;
                window.Close();
            });
            click(form, "btnViewProgressGraph_Click");
            int first = top(graph, 138), second = top(graph, 335), third = top(graph, 531);
            // A smaller row is higher on the picture: progress 8 tops 5, which tops 3, so the
            // middle column is highest and the first lowest.
            Assert.True(second < third && third < first);
        }

        [Fact]
        public void feesAreSummedByMonthOrByYear()
        {
            Assert.Empty(MainForm.sumFees(BAL.returnReportDetails(), true));
            // Entries are id:month-year:fee. By month the keys are year*100+month in ascending
            // order, so 11-2026 becomes 202611 with 300+200=500; by year 2026 sums 300+200+50=550.
            ArrayList details = new ArrayList { "1:11-2026:300", "2:11-2026:200", "3:1-2025:250", "4:12-2026:50" };
            Assert.Equal(new[] { 202501, 202611, 202612 }, MainForm.sumFees(details, true).Keys);
            Assert.Equal(new[] { 250f, 500f, 50f }, MainForm.sumFees(details, true).Values);
            Assert.Equal(new[] { 250f, 550f }, MainForm.sumFees(details, false).Values);

            //where a comma separates the decimals
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            MainForm form = registerPatient("Asha Rao");
            click(form, "btnContinue_Click");
            recordVisit(form, 5);
            click(form, "btnShowGraph_Click");
            Bitmap bars = (Bitmap)control<PictureBox>(form, "pictureBox1").Image;
            control<ComboBox>(form, "comboGraphType").SelectedIndex = 1;
            click(form, "btnShowGraph_Click");
            Bitmap line = (Bitmap)control<PictureBox>(form, "pictureBox1").Image;
            //one bar as high as the graph goes, or one point there, in the middle
            Assert.Equal(50, top(bars, 392));
            Assert.Equal(bars.Height, top(bars, 45));
            Assert.Equal(46, top(line, 392));

            //each visit's fee falls in its own month
            VisitBO.visitDate = "5-1-2025";
            BAL.insertNewVisit(BAL.loadPatientDetails("1"), 50);
            // The back-dated visit's month sorts first, so its 50 comes before the 100.5 of the
            // visit recorded today.
            Assert.Equal(new[] { 50f, 100.5f }, MainForm.sumFees(BAL.returnReportDetails(), true).Values);
        }

        [Fact]
        public void prescriptionHoldsTheClinicThePatientAndTheMedicines()
        {
            MainForm form = registerPatient("Asha Rao");
            click(form, "btnContinue_Click");
            // Medicines go straight into the shared static list in the id:name:dosage form; each
            // printed line drops the id.
            VisitBO.meds.Add("1:Paracetamol:1-0-1");
            VisitBO.meds.Add("2:Amoxicillin:0-0-1");
            ArrayList lines = (ArrayList)call(form, "prescriptionLines");
            Assert.Equal(new object[] { "My Clinic", "Clinic address", "", "Patient : ASHA RAO    ID : 1", "Date : " + today(), "", "Rx", "Paracetamol : 1-0-1", "Amoxicillin : 0-0-1" }, lines.ToArray());
        }

        [Fact]
        public void dischargeSummaryIsSavedShownAgainAndPrinted()
        {
            MainForm form = registerPatient("Asha Rao");
            click(form, "btnContinue_Click");
            recordVisit(form, 5);
            ArrayList printed = null;
            // Two answers are queued: the discharge form is filled and saved, then the print
            // preview that follows gives up printLines and is closed.
            dialogs.Enqueue(discharge =>
            {
                control<TextBox>(discharge, "txtDischargeTo").Text = "Home care";
                control<RichTextBox>(discharge, "txtCoveringNote").Text = "Recovered well.";
                control<RichTextBox>(discharge, "txtEndNote").Text = "Review in a week.";
                click(discharge, "btnSaveDischarge_Click");
            });
            dialogs.Enqueue(preview =>
            {
                printed = control<ArrayList>(form, "printLines");
                preview.Close();
            });
            click(form, "btnPrintDischarge_Click");
            // The first six lines are the header, so the summary starts at index 6.
            Assert.Equal(new object[] { "DISCHARGE SUMMARY", "Diagnosis : viral fever", "Discharged to : Home care", "", "Recovered well.", "", "Review in a week." }, printed.GetRange(6, 7).ToArray());

            click(form, "btnAddNewVisit_Click");
            control<ListBox>(form, "visitsList").SelectedIndex = 0;
            // This time the form is closed without saving, so only one answer is queued.
            dialogs.Enqueue(discharge =>
            {
                Assert.Equal("Review in a week.", control<RichTextBox>(discharge, "txtEndNote").Text);
                discharge.Close();
            });
            click(form, "btnPrintDischarge_Click");
        }
    }
}
