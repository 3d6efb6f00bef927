using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuadeRo.PatientBAL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuadeRo.Tests
{
    //Each test works on a fresh copy of the shipped msoft.s3db in a folder of its own, the current folder.
    public class Clinic : IDisposable
    {
        /// <summary>
        /// Kept so Dispose can restore the current folder that the constructor changes.
        /// </summary>
        private readonly string home = Directory.GetCurrentDirectory();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so it still runs inside the modal loops of
        /// dialogs; it polls every 50 ms.
        /// </summary>
        private readonly Timer answerer = new Timer { Interval = 50 };
        /// <summary>
        /// Kept because tests may change CurrentCulture, and Dispose puts it back.
        /// </summary>
        private readonly CultureInfo culture = CultureInfo.CurrentCulture;

        //The texts of the message boxes that came up, each answered Yes or OK.
        protected readonly List<string> messages = new List<string>();

        //How the next dialogs that come up are answered, in turn.
        protected readonly Queue<Action<Form>> dialogs = new Queue<Action<Form>>();

        static Clinic()
        {
            //Mono finds the native SQLite through the dllmap's folder, taken from the current folder
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // Loads the native SQLite now, while the current folder is still the base directory,
            // before each test moves to a temporary one.
            new System.Data.SQLite.SQLiteConnection().Dispose();
        }

        public Clinic()
        {
            // The Guid gives each test its own folder, so no test sees another's data.
            string folder = Path.Combine(Path.GetTempPath(), "quadero-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "msoft.s3db"), Path.Combine(folder, "msoft.s3db"));
            // After this, "Data Source=msoft.s3db" opens this copy.
            Directory.SetCurrentDirectory(folder);
            answerer.Tick += delegate
            {
                // ToList takes a copy first, because setting DialogResult closes the box and
                // changes OpenForms during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.DialogResult = DialogResult.Yes;
                }
                // Each tick answers at most one queued action; with the queue empty, dialogs are
                // left open.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.GetType().Name != "MessageBoxForm");
                if (dialog != null && dialogs.Count > 0)
                    dialogs.Dequeue()(dialog);
            };
            answerer.Start();
            // UserBO is static, so without this a previous test's licence state would carry over.
            UserBO.numOfUses = Program.licenceState();
        }

        public void Dispose()
        {
            answerer.Dispose();
            CultureInfo.CurrentCulture = culture;
            Directory.SetCurrentDirectory(home);
        }

        protected static T control<T>(object form, string name)
        {
            // A misspelt field name gives a NullReferenceException.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        protected static object call(object form, string method, params object[] args)
        {
            return form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(form, args);
        }

        protected static void click(object form, string handler)
        {
            // Handlers receive a null sender.
            call(form, handler, null, EventArgs.Empty);
        }

        protected static string today()
        {
            // There is no zero padding: day 5 of month 3 gives "5-3-" and then the year.
            return DateTime.Now.Day + "-" + DateTime.Now.Month + "-" + DateTime.Now.Year;
        }

        //Registers a patient through the new patient tab, as a user does.
        protected MainForm registerPatient(string name)
        {
            MainForm form = new MainForm();
            call(form, "refreshNewPatientForm");
            control<TextBox>(form, "pnameTextBox_new").Text = name;
            // Index 1 selects the second gender entry.
            control<ComboBox>(form, "pgenderComboBox_new").SelectedIndex = 1;
            control<NumericUpDown>(form, "pHeight_new").Value = 160.5m;
            control<NumericUpDown>(form, "pWeight_new").Value = 58.5m;
            click(form, "btnNewPatientSave_Click");
            return form;
        }
    }
}
