/*
 * A three-step wizard that restores an employer's payroll from the cloud: pick an employer, pick
 * one of its stored versions, then download that version into the restore folder. The constructor
 * skips the employer step when the input already carries a cloud payroll ID. The list selection
 * handlers fill sCloudPayrollID and sCloudVersionID, which GetVersions and RestoreEmployer then
 * read. The caller sees OK only after the user clicks the open button on the completion page, and
 * can then read RestoredFilePath and DownloadOutput.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Common.Services;

namespace Belvovan.BrightPay.Cloud.Client.TpmConnector
{
    public partial class TpmRestorePayrollDialog : Form
    {
        /// <summary>
        /// Holds the last download result, success or failure, and stays null until RestoreEmployer
        /// runs.
        /// </summary>
        public ClientDownloadPayrollOutput DownloadOutput = null;

        private string sCloudPayrollID;
        // Tab 2 - select version
        private string sCloudVersionID;

        // tab 3 - restore complete
        public string RestoredFilePath;

        string sRestoreFolder;

        /// <summary>
        /// Both branches call the cloud service and fill a list before the form is shown.
        /// </summary>
        public TpmRestorePayrollDialog(RestorePayrollInput input)
        {
            InitializeComponent();

            sRestoreFolder = input.RestoreToFolder;
            if (!string.IsNullOrWhiteSpace(input.CloudPayrollID))
            {
                sCloudPayrollID = input.CloudPayrollID;
                SelectVersion();
            }
            else
            {
                SelectEmployer();
            }

            // This is set after the first step is chosen, so any close other than the open button
            // reports Cancel.
            DialogResult = DialogResult.Cancel;

        }

        private void TpmRestorePayrollDialog_Load(object sender, EventArgs e)
        {
            tabRestore.Appearance = TabAppearance.FlatButtons;
            // A fixed one-pixel height with flat buttons hides the tab headers. The pages can then
            // only change through the SelectTab calls in code.
            tabRestore.ItemSize = new Size(0, 1);
            tabRestore.SizeMode = TabSizeMode.Fixed;
        }

        private void GetEmployers()
        {
            lvEmployers.Items.Clear();

            // On failure the list stays empty. The employer page is still selected, and Next stays
            // hidden because nothing can be selected.
            ClientGetPayrollListOutput output = CloudService.GetPayrollList();
            if (output.Result == CloudResult.Success)
            {
                foreach (ClientGetPayrollDetailsOutput client in output.Payrolls)
                {
                    ListViewItem item = new ListViewItem(client.PayrollName);
                    item.SubItems.Add(client.EmployerRegistrationNumber);
                    // The Tag carries the cloud ID that the selection handler reads back.
                    item.Tag = client.CloudID;
                    lvEmployers.Items.Add(item);
                }
            }
            else
            {
                TpmConnectHelper.ShowErrorMessage(output);
            }
        }

        // Tab 1 - select employer
        private void SelectEmployer()
        {
            GetEmployers();

            tabRestore.SelectTab("selectEmployerPage");
        }

        private void lvEmployers_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The ID is cleared first because this event also fires when the selection is removed.
            // Without that, a stale ID would remain while Next is hidden.
            sCloudPayrollID = string.Empty;
            if (lvEmployers.SelectedItems.Count > 0)
            {
                sCloudPayrollID = (string)lvEmployers.SelectedItems[0].Tag;
                btnSelectEmployerNext.Visible = true;
            }
            else
            {
                btnSelectEmployerNext.Visible = false;
            }
        }

        // prevent the user from being able to re-size the columns
        private void lvEmployers_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            e.Cancel = true;
            // The change is cancelled and the current width is kept, so the columns keep their
            // designer widths.
            e.NewWidth = lvEmployers.Columns[e.ColumnIndex].Width;
        }

        private void btnSelectEmployerNext_Click(object sender, EventArgs e)
        {
            SelectVersion();
        }


        private void btnSelectEmployerCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void GetVersions()
        {
            lvVersions.Items.Clear();

            // The payroll ID comes either from the constructor input or from the employer list
            // selection.
            ClientGetPayrollVersionsOutput output = CloudService.GetPayrollVersions(new ClientGetPayrollVersionsInput() { CloudPayrollID = sCloudPayrollID });
            if (output.Result == CloudResult.Success)
            {
                foreach (ClientPayrollVersionItem client in output.Versions)
                {
                    // Day, month and year are separated by spaces and followed by 24-hour time.
                    ListViewItem item = new ListViewItem(client.Timestamp.ToString("dd MM yyyy HH:mm:ss"));
                    // The empty sub-item fills the second column, whose header is also blank.
                    item.SubItems.Add(string.Empty);
                    item.Tag = client.VersionID;
                    lvVersions.Items.Add(item);
                }
            }
            else
            {
                TpmConnectHelper.ShowErrorMessage(output);
            }
        }

        // Tab 2 - select version
        private void SelectVersion()
        {
            GetVersions();

            tabRestore.SelectTab("selectVersionPage");
        }

        private void lvVersions_SelectedIndexChanged(object sender, EventArgs e)
        {
            sCloudVersionID = string.Empty;
            if (lvVersions.SelectedItems.Count > 0)
            {
                // This list does not turn off multi-select, so with several rows selected the
                // first one is used.
                sCloudVersionID = (string)lvVersions.SelectedItems[0].Tag;
                btnSelectVersionNext.Visible = true;
            }
            else
            {
                btnSelectVersionNext.Visible = false;
            }
        }

        // prevent the user from being able to re-size the columns
        private void lvVersions_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            e.Cancel = true;
            e.NewWidth = lvVersions.Columns[e.ColumnIndex].Width;
        }

        private void btnSelectVersionNext_Click(object sender, EventArgs e)
        {
            RestoreEmployer();
        }

        private void btnSelectVersionCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        // tab 3 - restore complete

        private void RestoreEmployer()
        {
            DownloadOutput = CloudService.DownloadPayroll(new ClientDownloadPayrollInput()
            {
                CloudPayrollID = sCloudPayrollID,
                PayrollDataFileID = sCloudVersionID
            });

            if (DownloadOutput.Result == CloudResult.Success)
            {

                // Only the file-name part of BackupFilename is kept and placed in the restore
                // folder. For example, "a\b\pay.dat" becomes "<folder>\pay.dat".
                RestoredFilePath = string.Format("{0}\\{1}", sRestoreFolder, System.IO.Path.GetFileName(DownloadOutput.BackupFilename));
                FileService.CreateFolderForFilePath(RestoredFilePath);
                // Any file already at that path is removed before the downloaded bytes are
                // written.
                if (System.IO.File.Exists(RestoredFilePath))
                {
                    System.IO.File.Delete(RestoredFilePath);
                }
                System.IO.File.WriteAllBytes(RestoredFilePath, DownloadOutput.PayrollData);

                // The completion page is shown only on success. On failure the version page stays
                // open, so another version can be chosen.
                tabRestore.SelectTab("restoreCompletePage");

            }
            else
            {
                TpmConnectHelper.ShowErrorMessage(DownloadOutput);
            }


        }

        private void btnOpenRestoredEmployer_Click(object sender, EventArgs e)
        {
            // This is the only place that sets OK, which tells the caller to open
            // RestoredFilePath.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

    }
}
