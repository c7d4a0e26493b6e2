/*
 * Saves a payroll export to the cloud on a background thread while a marquee progress dialog is
 * shown. The constructor starts the worker straight away. The worker builds a
 * SavePayrollToCloudInput from the given input, stores the service result in SaveOutput, then
 * marshals Close onto the UI thread. Cancel aborts the thread and closes the form. SaveOutput
 * stays null when the call threw or did not finish.
 */
using Belvovan.BrightPay.Cloud.Client.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace Belvovan.BrightPay.Cloud.Client.TpmConnector
{
    public partial class TpmSyncingPayrollDialog : Form
    {
        SaveTpmPayrollToCloudInput saveTpmPayrollToCloudInput;
        public SavePayrollToCloudOutput SaveOutput;
        /// <summary>
        /// Kept so that Cancel can reach the running worker.
        /// </summary>
        Thread syncThread = null;
        public TpmSyncingPayrollDialog(SaveTpmPayrollToCloudInput saveTpmPayrollToCloudInput)
        {
            Application.EnableVisualStyles();

            InitializeComponent();
            this.saveTpmPayrollToCloudInput = saveTpmPayrollToCloudInput;
            Sync();
        }

        /// <summary>
        /// This starts a new worker thread on each call; the constructor calls it once.
        /// </summary>
        public void Sync()
        {
            syncThread = new Thread(SyncWorker);
            syncThread.Start();
        }

        private void SyncWorker()
        {
            try
            {
                try
                {
                    // The backup file is sent as the only additional file, with Force set to true.
                    SaveOutput = CloudService.SavePayrollToCloud(new SavePayrollToCloudInput()
                    {
                        CloudPayrollID = saveTpmPayrollToCloudInput.CloudPayrollID,
                        ExportXmlFile = saveTpmPayrollToCloudInput.BelvovanExportXmlFile,
                        AdditionalFiles = new List<string> { saveTpmPayrollToCloudInput.BelvovanBackupFile },
                        AdditionalFilesBaseDirectory = saveTpmPayrollToCloudInput.BaseDirectoryForBackupFile,
                        Force = true,
                        EmployerName = saveTpmPayrollToCloudInput.EmployerName,
                        EmployerRegistrationNumber = saveTpmPayrollToCloudInput.EmployerRegistrationNumber,
                        YearEnding = saveTpmPayrollToCloudInput.YearEnding,
                        ApplicationVersion = saveTpmPayrollToCloudInput.Version
                    });
                }
                catch (Exception ex)
                {
                    // The exception is reported through the service event before the user sees the
                    // error box, and SaveOutput is left unassigned.
                    CloudService.RaiseCloudClientExceptionEvent(this, ex, "Error running SyncWorker", saveTpmPayrollToCloudInput);

                    MessageBox.Show("Failed to save employer data to the cloud", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // This runs after both success and failure, so the dialog closes either way. Any
                // exception from closing is absorbed by the outer catch.
                SyncComplete();
            }
            catch
            {

            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (syncThread != null)
            {
                // Abort stops the worker wherever it is, so SaveOutput may stay null.
                syncThread.Abort();
            }
            Close();
        }

        private void SyncComplete()
        {
            // Invoke runs Close on the thread that owns the form, because the worker thread cannot
            // close it directly.
            Invoke((MethodInvoker)(() => { this.Close(); }));
        }


    }
}
