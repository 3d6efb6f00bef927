/*
 * Shows the appointments for the date chosen in dtpAppointmentDate, and adds or cancels them
 * through BAL, reloading the list after each change. Each record from BAL.returnAppointmentsList
 * is a comma-separated string: field 0 is parsed as the patient ID, fields 1 and 2 go to
 * cancelAppointment, and fields 2 and 3 are shown. alAppointments keeps the records in the same
 * order as the list box rows.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using QuadeRo.PatientBAL;

namespace QuadeRo
{
    public partial class Appointments : Form
    {
        private ArrayList alAppointments;

        public Appointments()
        {
            InitializeComponent();
            refreshAppointmentList();
        }

        private string appointmentDate()
        {
            DateTime date = dtpAppointmentDate.Value;
            // Day, month and year are joined with dashes and not zero-padded, so day 5 of month 3
            // begins "5-3-"; listing and adding both use this form.
            return date.Day + "-" + date.Month + "-" + date.Year;
        }

        private void refreshAppointmentList()
        {
            // Replacing alAppointments here keeps it row for row with the list box.
            alAppointments = BAL.returnAppointmentsList(appointmentDate());
            lstAppointments.Items.Clear();
            for (int i = 0; i < alAppointments.Count; i++)
            {
                string[] appointment = alAppointments[i].ToString().Split(',');
                // int.Parse throws if field 0 is not a whole number.
                lstAppointments.Items.Add(appointment[0] + " : " + BAL.returnPatientName(int.Parse(appointment[0])) + " (" + appointment[2] + ") " + appointment[3]);
            }
        }

        private void dtpAppointmentDate_ValueChanged(object sender, EventArgs e)
        {
            refreshAppointmentList();
        }

        private void btnAddAppointment_Click(object sender, EventArgs e)
        {
            int pid;
            if (!int.TryParse(txtAppointmentPatientID.Text, out pid))
            {
                MessageBox.Show("Please enter the ID of the patient");
                return;
            }
            try
            {
                // Called only to check that the patient exists; any exception counts as no
                // patient.
                BAL.returnPatientName(pid);
            }
            catch (Exception)
            {
                MessageBox.Show("There is no patient with ID " + pid);
                return;
            }
            // The time is stored in 24-hour "HH:mm" form.
            BAL.addAppointment(pid, appointmentDate(), dtpAppointmentTime.Value.ToString("HH:mm"), txtAppointmentComment.Text);
            txtAppointmentPatientID.Clear();
            txtAppointmentComment.Clear();
            refreshAppointmentList();
        }

        private void btnCancelAppointment_Click(object sender, EventArgs e)
        {
            if (lstAppointments.SelectedIndex < 0)
                return;
            // The selected row's index picks its record because refreshAppointmentList fills both
            // in the same order.
            string[] appointment = alAppointments[lstAppointments.SelectedIndex].ToString().Split(',');
            BAL.cancelAppointment(int.Parse(appointment[0]), appointment[1], appointment[2]);
            refreshAppointmentList();
        }
    }
}
