using System.Windows.Forms;
using Belvovan.BrightPay.Cloud.Client.Models;

namespace Belvovan.BrightPay.Cloud.Client.TpmConnector {
	partial class TpmConnectPayrollDialog {
		private TabControl tabConnectPayroll;
		private TabPage beginConnectPage;
		private TabPage optionsPage;
		private TabPage connectedPage;
		private Button btnBeginConnectCancel;
		private Button btnBeginConnectNext;
		private Label label1;
		private Label lblConnectEmployer;
		private Button btnCloudOptionsBack;
		private Button btnCloudOptionsCancel;
		private Button btnCloudOptionsNext;
		private Button btnClose;
		private Label lblConnected;

		private ConnectPayrollInput connectInput = null;
		public ClientConnectToPayrollOutput connectOutput = null;
		private string sOrderCode = string.Empty;

		private System.ComponentModel.IContainer components = null;


		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TpmConnectPayrollDialog));
			this.tabConnectPayroll = new System.Windows.Forms.TabControl();
			this.beginConnectPage = new System.Windows.Forms.TabPage();
			this.btnBeginConnectCancel = new System.Windows.Forms.Button();
			this.btnBeginConnectNext = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.lblConnectEmployer = new System.Windows.Forms.Label();
			this.optionsPage = new System.Windows.Forms.TabPage();
			this.btnCloudOptionsBack = new System.Windows.Forms.Button();
			this.btnCloudOptionsCancel = new System.Windows.Forms.Button();
			this.btnCloudOptionsNext = new System.Windows.Forms.Button();
			this.connectedPage = new System.Windows.Forms.TabPage();
			this.lblConnected = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.tabConnectPayroll.SuspendLayout();
			this.beginConnectPage.SuspendLayout();
			this.optionsPage.SuspendLayout();
			this.connectedPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabConnectPayroll
			// 
			this.tabConnectPayroll.Controls.Add(this.beginConnectPage);
			this.tabConnectPayroll.Controls.Add(this.optionsPage);
			this.tabConnectPayroll.Controls.Add(this.connectedPage);
			this.tabConnectPayroll.Location = new System.Drawing.Point(-5, -1);
			this.tabConnectPayroll.Name = "tabConnectPayroll";
			this.tabConnectPayroll.SelectedIndex = 0;
			this.tabConnectPayroll.Size = new System.Drawing.Size(600, 216);
			this.tabConnectPayroll.TabIndex = 0;
			// 
			// beginConnectPage
			// 
			this.beginConnectPage.Controls.Add(this.btnBeginConnectCancel);
			this.beginConnectPage.Controls.Add(this.btnBeginConnectNext);
			this.beginConnectPage.Controls.Add(this.label1);
			this.beginConnectPage.Controls.Add(this.lblConnectEmployer);
			this.beginConnectPage.Location = new System.Drawing.Point(4, 22);
			this.beginConnectPage.Name = "beginConnectPage";
			this.beginConnectPage.Padding = new System.Windows.Forms.Padding(3);
			this.beginConnectPage.Size = new System.Drawing.Size(592, 190);
			this.beginConnectPage.TabIndex = 0;
			this.beginConnectPage.Text = "Begin Connect";
			this.beginConnectPage.UseVisualStyleBackColor = true;
			// 
			// btnBeginConnectCancel
			// 
			this.btnBeginConnectCancel.Location = new System.Drawing.Point(511, 174);
			this.btnBeginConnectCancel.Name = "btnBeginConnectCancel";
			this.btnBeginConnectCancel.Size = new System.Drawing.Size(75, 23);
			this.btnBeginConnectCancel.TabIndex = 5;
			this.btnBeginConnectCancel.Text = "Cancel";
			this.btnBeginConnectCancel.UseVisualStyleBackColor = true;
			this.btnBeginConnectCancel.Click += new System.EventHandler(this.btnBeginConnectCancel_Click);
			// 
			// btnBeginConnectNext
			// 
			this.btnBeginConnectNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnBeginConnectNext.Location = new System.Drawing.Point(429, 174);
			this.btnBeginConnectNext.Name = "btnBeginConnectNext";
			this.btnBeginConnectNext.Size = new System.Drawing.Size(75, 23);
			this.btnBeginConnectNext.TabIndex = 4;
			this.btnBeginConnectNext.Text = "Next >";
			this.btnBeginConnectNext.UseVisualStyleBackColor = true;
			this.btnBeginConnectNext.Click += new System.EventHandler(this.btnBeginConnectNext_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(22, 147);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(482, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Enable backup of your payroll data and provide a powerful self service dashboard" +
    " to your employees.";
			// 
			// lblConnectEmployer
			// 
			this.lblConnectEmployer.AutoSize = true;
			this.lblConnectEmployer.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblConnectEmployer.Location = new System.Drawing.Point(17, 17);
			this.lblConnectEmployer.MaximumSize = new System.Drawing.Size(500, 0);
			this.lblConnectEmployer.Name = "lblConnectEmployer";
			this.lblConnectEmployer.Size = new System.Drawing.Size(426, 24);
			this.lblConnectEmployer.TabIndex = 2;
			this.lblConnectEmployer.Text = "Connect EMPLOYER_NAME to Belvovan Cloud";
			// 
			// optionsPage
			// 
			this.optionsPage.Controls.Add(this.btnCloudOptionsBack);
			this.optionsPage.Controls.Add(this.btnCloudOptionsCancel);
			this.optionsPage.Controls.Add(this.btnCloudOptionsNext);
			this.optionsPage.Location = new System.Drawing.Point(4, 22);
			this.optionsPage.Name = "optionsPage";
			this.optionsPage.Padding = new System.Windows.Forms.Padding(3);
			this.optionsPage.Size = new System.Drawing.Size(592, 190);
			this.optionsPage.TabIndex = 1;
			this.optionsPage.Text = "Cloud Options";
			this.optionsPage.UseVisualStyleBackColor = true;
			// 
			// btnCloudOptionsBack
			// 
			this.btnCloudOptionsBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnCloudOptionsBack.Location = new System.Drawing.Point(348, 174);
			this.btnCloudOptionsBack.Name = "btnCloudOptionsBack";
			this.btnCloudOptionsBack.Size = new System.Drawing.Size(75, 23);
			this.btnCloudOptionsBack.TabIndex = 8;
			this.btnCloudOptionsBack.Text = "< Back";
			this.btnCloudOptionsBack.UseVisualStyleBackColor = true;
			this.btnCloudOptionsBack.Click += new System.EventHandler(this.btnCloudOptionsBack_Click);
			// 
			// btnCloudOptionsCancel
			// 
			this.btnCloudOptionsCancel.Location = new System.Drawing.Point(511, 174);
			this.btnCloudOptionsCancel.Name = "btnCloudOptionsCancel";
			this.btnCloudOptionsCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCloudOptionsCancel.TabIndex = 7;
			this.btnCloudOptionsCancel.Text = "Cancel";
			this.btnCloudOptionsCancel.UseVisualStyleBackColor = true;
			this.btnCloudOptionsCancel.Click += new System.EventHandler(this.btnCloudOptionsCancel_Click);
			// 
			// btnCloudOptionsNext
			// 
			this.btnCloudOptionsNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnCloudOptionsNext.Location = new System.Drawing.Point(429, 174);
			this.btnCloudOptionsNext.Name = "btnCloudOptionsNext";
			this.btnCloudOptionsNext.Size = new System.Drawing.Size(75, 23);
			this.btnCloudOptionsNext.TabIndex = 6;
			this.btnCloudOptionsNext.Text = "Next >";
			this.btnCloudOptionsNext.UseVisualStyleBackColor = true;
			// 
			// connectedPage
			// 
			this.connectedPage.Controls.Add(this.lblConnected);
			this.connectedPage.Controls.Add(this.btnClose);
			this.connectedPage.Location = new System.Drawing.Point(4, 22);
			this.connectedPage.Name = "connectedPage";
			this.connectedPage.Size = new System.Drawing.Size(592, 190);
			this.connectedPage.TabIndex = 2;
			this.connectedPage.Text = "Connected";
			this.connectedPage.UseVisualStyleBackColor = true;
			// 
			// lblConnected
			// 
			this.lblConnected.AutoSize = true;
			this.lblConnected.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblConnected.Location = new System.Drawing.Point(17, 17);
			this.lblConnected.MaximumSize = new System.Drawing.Size(500, 0);
			this.lblConnected.Name = "lblConnected";
			this.lblConnected.Size = new System.Drawing.Size(454, 48);
			this.lblConnected.TabIndex = 8;
			this.lblConnected.Text = "EMPLOYER_NAME is now connected to Belvovan Cloud";
			// 
			// btnClose
			// 
			this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnClose.Location = new System.Drawing.Point(511, 174);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 7;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// TpmConnectPayrollDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(591, 211);
			this.Controls.Add(this.tabConnectPayroll);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TpmConnectPayrollDialog";
			this.Text = "Belvovan Cloud";
			this.Load += new System.EventHandler(this.TpmConnectPayroll_Load);
			this.tabConnectPayroll.ResumeLayout(false);
			this.beginConnectPage.ResumeLayout(false);
			this.beginConnectPage.PerformLayout();
			this.optionsPage.ResumeLayout(false);
			this.connectedPage.ResumeLayout(false);
			this.connectedPage.PerformLayout();
			this.ResumeLayout(false);

		}
	}

	partial class TpmDisconnectPayrollDialog : Form {
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnDisconnect;
		private System.Windows.Forms.Label lblConnectEmployer;
		private System.Windows.Forms.Label lblDisconnectInfo;
		private TabControl tabDisconnect;
		private TabPage beginDisconnectPage;
		private TabPage disconnectedPage;
		private Button btnClose;
		private Label lblDisconnected;

		public ClientDisconnectPayrollOutput disconnectOutput = null;
		private string sCloudPayrollID = string.Empty;
		private string sPayrollName = string.Empty;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TpmDisconnectPayrollDialog));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnDisconnect = new System.Windows.Forms.Button();
			this.lblConnectEmployer = new System.Windows.Forms.Label();
			this.lblDisconnectInfo = new System.Windows.Forms.Label();
			this.tabDisconnect = new System.Windows.Forms.TabControl();
			this.beginDisconnectPage = new System.Windows.Forms.TabPage();
			this.disconnectedPage = new System.Windows.Forms.TabPage();
			this.btnClose = new System.Windows.Forms.Button();
			this.lblDisconnected = new System.Windows.Forms.Label();
			this.tabDisconnect.SuspendLayout();
			this.beginDisconnectPage.SuspendLayout();
			this.disconnectedPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(498, 140);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnDisconnect
			// 
			this.btnDisconnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnDisconnect.Location = new System.Drawing.Point(407, 140);
			this.btnDisconnect.Name = "btnDisconnect";
			this.btnDisconnect.Size = new System.Drawing.Size(84, 23);
			this.btnDisconnect.TabIndex = 6;
			this.btnDisconnect.Text = "Disconnect";
			this.btnDisconnect.UseVisualStyleBackColor = true;
			this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
			// 
			// lblConnectEmployer
			// 
			this.lblConnectEmployer.AutoSize = true;
			this.lblConnectEmployer.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblConnectEmployer.Location = new System.Drawing.Point(17, 17);
			this.lblConnectEmployer.MaximumSize = new System.Drawing.Size(500, 0);
			this.lblConnectEmployer.Name = "lblConnectEmployer";
			this.lblConnectEmployer.Size = new System.Drawing.Size(495, 48);
			this.lblConnectEmployer.TabIndex = 8;
			this.lblConnectEmployer.Text = "Are you sure you want to disconnect EMPLOYER_NAME from your Belvovan Cloud accou" +
    "nt?";
			// 
			// lblDisconnectInfo
			// 
			this.lblDisconnectInfo.AutoSize = true;
			this.lblDisconnectInfo.Location = new System.Drawing.Point(18, 101);
			this.lblDisconnectInfo.MaximumSize = new System.Drawing.Size(500, 0);
			this.lblDisconnectInfo.Name = "lblDisconnectInfo";
			this.lblDisconnectInfo.Size = new System.Drawing.Size(480, 26);
			this.lblDisconnectInfo.TabIndex = 9;
			this.lblDisconnectInfo.Text = "If you continue, EMPLOYER_NAME data will no longer be backed up to the cloud and," +
    " if previously enabled, employees will no longer be able to access self service." +
    "";
			// 
			// tabDisconnect
			// 
			this.tabDisconnect.Controls.Add(this.beginDisconnectPage);
			this.tabDisconnect.Controls.Add(this.disconnectedPage);
			this.tabDisconnect.Location = new System.Drawing.Point(3, -2);
			this.tabDisconnect.Name = "tabDisconnect";
			this.tabDisconnect.SelectedIndex = 0;
			this.tabDisconnect.Size = new System.Drawing.Size(587, 182);
			this.tabDisconnect.TabIndex = 10;
			// 
			// beginDisconnectPage
			// 
			this.beginDisconnectPage.Controls.Add(this.lblConnectEmployer);
			this.beginDisconnectPage.Controls.Add(this.lblDisconnectInfo);
			this.beginDisconnectPage.Controls.Add(this.btnDisconnect);
			this.beginDisconnectPage.Controls.Add(this.btnCancel);
			this.beginDisconnectPage.Location = new System.Drawing.Point(4, 22);
			this.beginDisconnectPage.Name = "beginDisconnectPage";
			this.beginDisconnectPage.Padding = new System.Windows.Forms.Padding(3);
			this.beginDisconnectPage.Size = new System.Drawing.Size(579, 156);
			this.beginDisconnectPage.TabIndex = 0;
			this.beginDisconnectPage.Text = "Begin Disconnect";
			this.beginDisconnectPage.UseVisualStyleBackColor = true;
			// 
			// disconnectedPage
			// 
			this.disconnectedPage.Controls.Add(this.btnClose);
			this.disconnectedPage.Controls.Add(this.lblDisconnected);
			this.disconnectedPage.Location = new System.Drawing.Point(4, 22);
			this.disconnectedPage.Name = "disconnectedPage";
			this.disconnectedPage.Padding = new System.Windows.Forms.Padding(3);
			this.disconnectedPage.Size = new System.Drawing.Size(579, 156);
			this.disconnectedPage.TabIndex = 1;
			this.disconnectedPage.Text = "Disconnected";
			this.disconnectedPage.UseVisualStyleBackColor = true;
			// 
			// btnClose
			// 
			this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnClose.Location = new System.Drawing.Point(489, 140);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(84, 23);
			this.btnClose.TabIndex = 10;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// lblDisconnected
			// 
			this.lblDisconnected.AutoSize = true;
			this.lblDisconnected.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDisconnected.Location = new System.Drawing.Point(17, 17);
			this.lblDisconnected.MaximumSize = new System.Drawing.Size(500, 0);
			this.lblDisconnected.Name = "lblDisconnected";
			this.lblDisconnected.Size = new System.Drawing.Size(472, 48);
			this.lblDisconnected.TabIndex = 9;
			this.lblDisconnected.Text = "EMPLOYER_NAME has been disconnected from your Belvovan Cloud account?";
			// 
			// TpmDisconnectPayrollDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(586, 176);
			this.Controls.Add(this.tabDisconnect);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TpmDisconnectPayrollDialog";
			this.Text = "Belvovan Cloud";
			this.Load += new System.EventHandler(this.TpmDisconnectPayrollDialog_Load);
			this.tabDisconnect.ResumeLayout(false);
			this.beginDisconnectPage.ResumeLayout(false);
			this.beginDisconnectPage.PerformLayout();
			this.disconnectedPage.ResumeLayout(false);
			this.disconnectedPage.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
