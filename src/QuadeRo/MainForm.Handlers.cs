/*
 * Event handlers for the main form. They cover licence activation, which reveals the working tabs,
 * and backup and restore of the local msoft.s3db database file. They also switch between the about
 * screen and help pages, open a patient's details from the search grid or from today's
 * appointments, and rebuild the medicines list after editing. The handlers share the static UserBO
 * and VisitBO fields and the form's patBO instance, so each patient-opening handler replaces patBO
 * before calling viewPatientDetails.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Management;

using QuadeRo.PatientBAL;

namespace QuadeRo
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		private void btnSubmitLicenceMainForm_Click(object sender, EventArgs e)
		{
			bool result = UserActivate.checkValidLicence(txtLicenceNumberMainForm.Text);

			if (result == true)
			{
				// On a valid licence the registration box is hidden, the licence is stored in
				// UserBO and registered through BAL, and the print buttons and registration banner
				// are shown.
				grpBoxRegistration.Hide();
				UserBO.numOfUses = -1;
				UserBO.licence = txtLicenceNumberMainForm.Text;
				PatientBAL.BAL.registerLicence(txtLicenceNumberMainForm.Text);
				btnPrintPrescription.Visible = true;
				btnPrintDischarge.Visible = true;
				
				lblRegistrationInformation.Text = "This Product is Registered to " + UserBO.clinicName + " with Licence Number : " + UserBO.licence;

				grpRegistrationInformation.Show();


				// The Contains checks keep the search and new-patient tabs from being added twice,
				// but reports and settings are added unconditionally.
				if (!tabPane.TabPages.Contains(searchTab))
				{
					tabPane.TabPages.Add(searchTab);
				}

				if (!tabPane.TabPages.Contains(newPatient))
				{
					tabPane.TabPages.Add(newPatient);

				}

				tabPane.TabPages.Add(reports);
				tabPane.TabPages.Add(settings);
				// Removing help and adding it again moves it to the last tab position after the
				// newly added tabs.
				tabPane.TabPages.Remove(help);
				tabPane.TabPages.Add(help);


				MessageBox.Show("Congratulations. Quadero Registered Successfully!");
			}
			else
			{
				// An invalid licence clears the text box, so the user must retype the number.
				txtLicenceNumberMainForm.Clear();
				MessageBox.Show("ERROR : Please enter a Valid Licence Number");
			}
		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{

		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			// The save button is only enabled once a folder has been chosen, so
			// btnSaveBackup_Click always has a path to write to.
			if (folderBrowse.ShowDialog() == DialogResult.OK)
			{
				txtBackupPath.Text = folderBrowse.SelectedPath;
				btnSaveBackup.Enabled = true;
			}
		}

		private void btnSaveBackup_Click(object sender, EventArgs e)
		{
			try
			{
				// The backup name is MedisoftData, then year, month, day, hour and minute joined
				// as plain numbers, then .bak. An existing file with the same name is overwritten.
				File.Copy("msoft.s3db", txtBackupPath.Text + Path.DirectorySeparatorChar + "MedisoftData" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + DateTime.Now.Hour + DateTime.Now.Minute + ".bak", true);
				MessageBox.Show("Backup created and saved at " + txtBackupPath.Text + Path.DirectorySeparatorChar + "MedisoftData" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + DateTime.Now.Hour + DateTime.Now.Minute + ".bak");

				txtBackupPath.Clear();
				btnSaveBackup.Enabled = false;
			}
			catch (Exception err)
			{
				MessageBox.Show(err.ToString());
			}
		}

		private void btnBrowseImport_Click(object sender, EventArgs e)
		{
			// Restricts the dialog to .bak files, matching the names produced by
			// btnSaveBackup_Click.
			openFileDialog1.Filter = "Backup File | *.bak";

			if (openFileDialog1.ShowDialog() == DialogResult.OK && openFileDialog1.CheckFileExists == true && openFileDialog1.CheckPathExists == true)
            {
                txtFileNameImport.Text = openFileDialog1.FileName;
                btnRestoreBackup.Enabled = true;
            }


		}

		private void btnRestoreBackup_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Doing this will overwrite all existing Data including Patient History, Medicine and Lab Investigation Lists. " + "Do you want to Continue ?", "WARNING", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				ArrayList clinicDetails = new ArrayList();

				// Clinic name and address are read from the current database before it is
				// replaced, so they can be written back into the restored copy.
				BAL.returnManagementDetails();
				clinicDetails.Add(UserBO.clinicName);
				clinicDetails.Add(UserBO.clinicAddress);

				tabPane.Enabled = false;
				tabPane.Visible = false;

				try
				{
					// The chosen backup replaces the live database file.
					File.Copy(txtFileNameImport.Text, "msoft.s3db", true);

					// The user, security, clinic and licence values held in memory are written
					// into the restored database, so they outlast the restore.
					BAL.updateName(UserBO.name);
					BAL.updateUsername(UserBO.username);
					BAL.updatePassword(UserBO.password);
					BAL.updateSecurityQuestion(UserBO.securityQuest, UserBO.securityAns);
					BAL.updateClinicDetails(clinicDetails);
					BAL.registerLicence(UserBO.licence);

					MessageBox.Show("Backup Restored!");
					txtFileNameImport.Clear();
					btnRestoreBackup.Enabled = false;
				}
				catch (Exception err)
				{
					MessageBox.Show("ERROR: Import Error! Please Call Technical Support " + "\n" + err);

				}

				tabPane.Enabled = true;
				tabPane.Visible = true;
			}

			else
			{
				MessageBox.Show("Backup Restore Cancelled!");
			}
		}

		private void tabPane_Enter(object sender, EventArgs e)
		{
			
		}

		private void linkWhyFullVersion_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			WhyFullVersion help = new WhyFullVersion();

			help.ShowDialog(this);
		}

		private void helpTopicsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			

		}

		private void linkAboutUs_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{

		}

		private void linkHelpTopics_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{

		}

		private void pictureBox7_Click(object sender, EventArgs e)
		{

		}

		private void registerSoftware_Click(object sender, EventArgs e)
		{

		}

		private void lblRegistrationMessage_Click(object sender, EventArgs e)
		{

		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The about image and the help browser share one area, and each menu item shows one
			// and hides the other.
			webBrowserHelp.Hide();
			pictureBoxAboutScreen.Show();
        }

		private void helpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			pictureBoxAboutScreen.Hide();
			webBrowserHelp.Show();

			try
			{
				// Help.htm is loaded from the application's startup folder.
				webBrowserHelp.Navigate(Path.Combine(Application.StartupPath, "Help.htm"));
			}
			catch (Exception)
			{
				MessageBox.Show("ERROR: Help Files Not Found.");
			}
			
		}

		private void pAddressCountry_new_TextChanged(object sender, EventArgs e)
		{
			// Keeps patBO.country in step with every edit of the country box.
			patBO.country = this.pAddressCountry_new.Text;
		}

		private void linkVisitWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start("http://www.vendor-site.example");
		}

		private void dataGridViewSearch_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// A fresh PatientBO stops fields of the previous patient carrying over. Column 0 of
			// the current row holds the patient id.
			patBO = new PatientBO();

			string patientid =  dataGridViewSearch.CurrentRow.Cells[0].Value.ToString();

			viewPatientDetails(patientid);

			tabPane.SelectTab(newPatient);
			
			
		}

		private void MainForm_Load(object sender, EventArgs e)
		{
			pnameTextBox_search.Focus();
		}

		private void medsList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (medsList.SelectedItem != null)
			{
				MedsForm meds = new MedsForm(medsList.SelectedItem.ToString());
				if (meds.ShowDialog(this) == DialogResult.OK)
				{
					string med;
					string dosage;

					// Each entry in VisitBO.meds is a colon-separated string, and the list shows
					// only its second and third parts. For example, "a:b:c" is displayed as "b:c".
					ArrayList medicines = VisitBO.meds;
					medsList.Items.Clear();
					for (int i = 0; i < medicines.Count; i++)
					{
						med = (string)medicines[i].ToString().Split(':').GetValue(1);
						dosage = (string)medicines[i].ToString().Split(':').GetValue(2);

						medsList.Items.Add(med + ":" + dosage);
					}
				}
			}

		}

		private void btnAppointments_Click(object sender, EventArgs e)
		{
			// TopMost is cleared before the modal Appointments dialog opens. Today's list is
			// refreshed after the dialog closes so it shows any changes.
			this.TopMost = false;
			Appointments appointment = new Appointments();
			appointment.ShowDialog();

			this.refreshTodaysAppointmentList();
            
        }

		private void todaysAppointments_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The placeholder text is ignored. For real entries, the text before the first colon
			// is taken as the patient id.
			if (todaysAppointments.SelectedItem != null && todaysAppointments.SelectedItem.ToString() != "NO APPOINTMENTS MADE FOR TODAY")
			{
				patBO = new PatientBO();
			
				string patientid = todaysAppointments.SelectedItem.ToString().Split(':').GetValue(0).ToString();

				viewPatientDetails(patientid);

				tabPane.SelectTab(newPatient);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only when called with disposing true. The base form
			// is always disposed.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
