/*
 * Two wizard-style dialogs connect a payroll to the cloud service and disconnect it. Each hides
 * its tab strip on load, changes page by selecting tabs in code, and swaps an EMPLOYER_NAME
 * placeholder in its labels for the payroll name. The service response is kept in the public
 * connectOutput or disconnectOutput field, and DialogResult is set to OK only on the success
 * paths.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Belvovan.BrightPay.Cloud.Client.Models;

namespace Belvovan.BrightPay.Cloud.Client.TpmConnector {
	public partial class TpmConnectPayrollDialog : Form
	{
		public TpmConnectPayrollDialog(ConnectPayrollInput connectInput) {
			InitializeComponent();
			this.connectInput = connectInput;
		}

		private void TpmConnectPayroll_Load(object sender, EventArgs e) {
			tabConnectPayroll.SelectTab("beginConnectPage");
			tabConnectPayroll.Appearance = TabAppearance.FlatButtons;
			// Flat buttons with a one-pixel fixed tab size hide the tab headers, so pages change
			// only through the buttons' handlers.
			tabConnectPayroll.ItemSize = new Size(0, 1);
			tabConnectPayroll.SizeMode = TabSizeMode.Fixed;

			// The placeholder is replaced rather than the text being set, which keeps the
			// designer's wording; this runs on Load, so connectInput must be non-null by then.
			lblConnectEmployer.Text = lblConnectEmployer.Text.Replace("EMPLOYER_NAME", connectInput.PayrollName);
			lblConnected.Text = lblConnected.Text.Replace("EMPLOYER_NAME", connectInput.PayrollName);
		}

		private void Connect() {
			connectOutput = CloudService.ConnectPayroll(new ClientConnectToPayrollInput {
				CreateIfNotExist = true,
				PayrollName = connectInput.PayrollName,
				EmployerRegistrationNumber = connectInput.EmployerRegistrationNumber,
				OrderCode = sOrderCode,
				DbPath = connectInput.DataPath,
				JurisdictionCode = "IE"
			});
			// On failure the error is shown and the dialog stays on the first page, so the user
			// can retry or cancel.
			if (connectOutput.Result == CloudResult.Success) {
				tabConnectPayroll.SelectTab("connectedPage");
			} else {
				TpmConnectHelper.ShowErrorMessage(connectOutput);
			}
		}

		private void btnBeginConnectNext_Click(object sender, EventArgs e) {
			Connect();
		}

		private void Cancel() {
			// Only an OK answer closes the dialog with DialogResult Cancel; otherwise the wizard
			// stays open.
			var result = MessageBox.Show("Are you sure you want to cancel?", Text, MessageBoxButtons.OKCancel);
			if (result == DialogResult.OK) {
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}

		private void btnBeginConnectCancel_Click(object sender, EventArgs e) {
			Cancel();
		}

		private void btnCloudOptionsBack_Click(object sender, EventArgs e) {
			tabConnectPayroll.SelectTab("beginConnectPage");
		}

		private void btnCloudOptionsCancel_Click(object sender, EventArgs e) {
			Cancel();
		}

		private void btnClose_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.OK;
			Close();
		}
	}

	public partial class TpmDisconnectPayrollDialog : Form {
		public TpmDisconnectPayrollDialog(DisconnectPayrollInput input) {
			InitializeComponent();
			sCloudPayrollID = input.CloudPayrollID;
			sPayrollName = input.EmployerName;
			lblConnectEmployer.Text = lblConnectEmployer.Text.Replace("EMPLOYER_NAME", sPayrollName);
			lblDisconnectInfo.Text = lblDisconnectInfo.Text.Replace("EMPLOYER_NAME", sPayrollName);
			lblDisconnected.Text = lblDisconnected.Text.Replace("EMPLOYER_NAME", sPayrollName);
		}

		private void btnDisconnect_Click(object sender, EventArgs e) {
			Disconnect();
		}

		private void TpmDisconnectPayrollDialog_Load(object sender, EventArgs e) {
			tabDisconnect.SelectTab("beginDisconnectPage");
			tabDisconnect.Appearance = TabAppearance.FlatButtons;
			tabDisconnect.ItemSize = new Size(0, 1);
			tabDisconnect.SizeMode = TabSizeMode.Fixed;
		}

		private void Disconnect() {
			disconnectOutput = CloudService.DisconnectPayroll(new ClientDisconnectPayrollInput {
				CloudPayrollID = sCloudPayrollID
			});
			// Close follows on both branches, so on failure the dialog shuts after the error
			// message without DialogResult being set to OK.
			if (disconnectOutput.Result == CloudResult.Success) {
				tabDisconnect.SelectTab("disconnectedPage");
				DialogResult = DialogResult.OK;
			}
			else {
				TpmConnectHelper.ShowErrorMessage(disconnectOutput);
			}
			Close();
		}

		private void btnClose_Click(object sender, EventArgs e) {
			Close();
		}
	}
}
