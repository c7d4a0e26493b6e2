namespace Belvovan.BrightPay.Cloud.Client.TpmConnector
{
    partial class TpmRestorePayrollDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TpmRestorePayrollDialog));
            this.tabRestore = new System.Windows.Forms.TabControl();
            this.selectEmployerPage = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSelectEmployerCancel = new System.Windows.Forms.Button();
            this.btnSelectEmployerNext = new System.Windows.Forms.Button();
            this.lvEmployers = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colEmployerReg = new System.Windows.Forms.ColumnHeader();
            this.selectVersionPage = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSelectVersionCancel = new System.Windows.Forms.Button();
            this.btnSelectVersionNext = new System.Windows.Forms.Button();
            this.lvVersions = new System.Windows.Forms.ListView();
            this.colVersionDate = new System.Windows.Forms.ColumnHeader();
            this.colVersionAge = new System.Windows.Forms.ColumnHeader();
            this.restoreCompletePage = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.lblDisconnected = new System.Windows.Forms.Label();
            this.btnOpenRestoredEmployer = new System.Windows.Forms.Button();
            this.tabRestore.SuspendLayout();
            this.selectEmployerPage.SuspendLayout();
            this.selectVersionPage.SuspendLayout();
            this.restoreCompletePage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabRestore
            // 
            this.tabRestore.Controls.Add(this.selectEmployerPage);
            this.tabRestore.Controls.Add(this.selectVersionPage);
            this.tabRestore.Controls.Add(this.restoreCompletePage);
            this.tabRestore.Location = new System.Drawing.Point(-5, -3);
            this.tabRestore.Name = "tabRestore";
            this.tabRestore.SelectedIndex = 0;
            this.tabRestore.Size = new System.Drawing.Size(614, 219);
            this.tabRestore.TabIndex = 0;
            // 
            // selectEmployerPage
            // 
            this.selectEmployerPage.Controls.Add(this.label1);
            this.selectEmployerPage.Controls.Add(this.btnSelectEmployerCancel);
            this.selectEmployerPage.Controls.Add(this.btnSelectEmployerNext);
            this.selectEmployerPage.Controls.Add(this.lvEmployers);
            this.selectEmployerPage.Location = new System.Drawing.Point(4, 22);
            this.selectEmployerPage.Name = "selectEmployerPage";
            this.selectEmployerPage.Padding = new System.Windows.Forms.Padding(3);
            this.selectEmployerPage.Size = new System.Drawing.Size(606, 193);
            this.selectEmployerPage.TabIndex = 0;
            this.selectEmployerPage.Text = "Select Employer";
            this.selectEmployerPage.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(147, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Select the employer to restore";
            // 
            // btnSelectEmployerCancel
            // 
            this.btnSelectEmployerCancel.Location = new System.Drawing.Point(524, 171);
            this.btnSelectEmployerCancel.Name = "btnSelectEmployerCancel";
            this.btnSelectEmployerCancel.Size = new System.Drawing.Size(75, 23);
            this.btnSelectEmployerCancel.TabIndex = 2;
            this.btnSelectEmployerCancel.Text = "Cancel";
            this.btnSelectEmployerCancel.UseVisualStyleBackColor = true;
            this.btnSelectEmployerCancel.Click += new System.EventHandler(this.btnSelectEmployerCancel_Click);
            // 
            // btnSelectEmployerNext
            // 
            this.btnSelectEmployerNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectEmployerNext.Location = new System.Drawing.Point(443, 171);
            this.btnSelectEmployerNext.Name = "btnSelectEmployerNext";
            this.btnSelectEmployerNext.Size = new System.Drawing.Size(75, 23);
            this.btnSelectEmployerNext.TabIndex = 1;
            this.btnSelectEmployerNext.Text = "Next >";
            this.btnSelectEmployerNext.UseVisualStyleBackColor = true;
            this.btnSelectEmployerNext.Visible = false;
            this.btnSelectEmployerNext.Click += new System.EventHandler(this.btnSelectEmployerNext_Click);
            // 
            // lvEmployers
            // 
            this.lvEmployers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colEmployerReg});
            this.lvEmployers.FullRowSelect = true;
            this.lvEmployers.GridLines = true;
            this.lvEmployers.Location = new System.Drawing.Point(3, 19);
            this.lvEmployers.MultiSelect = false;
            this.lvEmployers.Name = "lvEmployers";
            this.lvEmployers.Size = new System.Drawing.Size(596, 140);
            this.lvEmployers.TabIndex = 0;
            this.lvEmployers.UseCompatibleStateImageBehavior = false;
            this.lvEmployers.View = System.Windows.Forms.View.Details;
            this.lvEmployers.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lvEmployers_ColumnWidthChanging);
            this.lvEmployers.SelectedIndexChanged += new System.EventHandler(this.lvEmployers_SelectedIndexChanged);
            // 
            // colName
            // 
            this.colName.Text = "Employer Name";
            this.colName.Width = 435;
            // 
            // colEmployerReg
            // 
            this.colEmployerReg.Text = "Registration Number";
            this.colEmployerReg.Width = 368;
            // 
            // selectVersionPage
            // 
            this.selectVersionPage.Controls.Add(this.label2);
            this.selectVersionPage.Controls.Add(this.btnSelectVersionCancel);
            this.selectVersionPage.Controls.Add(this.btnSelectVersionNext);
            this.selectVersionPage.Controls.Add(this.lvVersions);
            this.selectVersionPage.Location = new System.Drawing.Point(4, 22);
            this.selectVersionPage.Name = "selectVersionPage";
            this.selectVersionPage.Padding = new System.Windows.Forms.Padding(3);
            this.selectVersionPage.Size = new System.Drawing.Size(606, 193);
            this.selectVersionPage.TabIndex = 1;
            this.selectVersionPage.Text = "Select Version";
            this.selectVersionPage.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(139, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Select the version to restore";
            // 
            // btnSelectVersionCancel
            // 
            this.btnSelectVersionCancel.Location = new System.Drawing.Point(524, 171);
            this.btnSelectVersionCancel.Name = "btnSelectVersionCancel";
            this.btnSelectVersionCancel.Size = new System.Drawing.Size(75, 23);
            this.btnSelectVersionCancel.TabIndex = 4;
            this.btnSelectVersionCancel.Text = "Cancel";
            this.btnSelectVersionCancel.UseVisualStyleBackColor = true;
            this.btnSelectVersionCancel.Click += new System.EventHandler(this.btnSelectVersionCancel_Click);
            // 
            // btnSelectVersionNext
            // 
            this.btnSelectVersionNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectVersionNext.Location = new System.Drawing.Point(443, 171);
            this.btnSelectVersionNext.Name = "btnSelectVersionNext";
            this.btnSelectVersionNext.Size = new System.Drawing.Size(75, 23);
            this.btnSelectVersionNext.TabIndex = 3;
            this.btnSelectVersionNext.Text = "Next >";
            this.btnSelectVersionNext.UseVisualStyleBackColor = true;
            this.btnSelectVersionNext.Visible = false;
            this.btnSelectVersionNext.Click += new System.EventHandler(this.btnSelectVersionNext_Click);
            // 
            // lvVersions
            // 
            this.lvVersions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colVersionDate,
            this.colVersionAge});
            this.lvVersions.FullRowSelect = true;
            this.lvVersions.GridLines = true;
            this.lvVersions.Location = new System.Drawing.Point(3, 19);
            this.lvVersions.Name = "lvVersions";
            this.lvVersions.Size = new System.Drawing.Size(596, 140);
            this.lvVersions.TabIndex = 0;
            this.lvVersions.UseCompatibleStateImageBehavior = false;
            this.lvVersions.View = System.Windows.Forms.View.Details;
            this.lvVersions.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lvVersions_ColumnWidthChanging);
            this.lvVersions.SelectedIndexChanged += new System.EventHandler(this.lvVersions_SelectedIndexChanged);
            // 
            // colVersionDate
            // 
            this.colVersionDate.Text = "Date / Time";
            this.colVersionDate.Width = 296;
            // 
            // colVersionAge
            // 
            this.colVersionAge.Text = "";
            this.colVersionAge.Width = 295;
            // 
            // restoreCompletePage
            // 
            this.restoreCompletePage.Controls.Add(this.label3);
            this.restoreCompletePage.Controls.Add(this.lblDisconnected);
            this.restoreCompletePage.Controls.Add(this.btnOpenRestoredEmployer);
            this.restoreCompletePage.Location = new System.Drawing.Point(4, 22);
            this.restoreCompletePage.Name = "restoreCompletePage";
            this.restoreCompletePage.Padding = new System.Windows.Forms.Padding(3);
            this.restoreCompletePage.Size = new System.Drawing.Size(606, 193);
            this.restoreCompletePage.TabIndex = 2;
            this.restoreCompletePage.Text = "Restore Complete";
            this.restoreCompletePage.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(300, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "The restored employer data has been saved to your computer.";
            // 
            // lblDisconnected
            // 
            this.lblDisconnected.AutoSize = true;
            this.lblDisconnected.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDisconnected.Location = new System.Drawing.Point(17, 17);
            this.lblDisconnected.MaximumSize = new System.Drawing.Size(600, 0);
            this.lblDisconnected.Name = "lblDisconnected";
            this.lblDisconnected.Size = new System.Drawing.Size(161, 24);
            this.lblDisconnected.TabIndex = 10;
            this.lblDisconnected.Text = "Restore Complete";
            // 
            // btnOpenRestoredEmployer
            // 
            this.btnOpenRestoredEmployer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenRestoredEmployer.Location = new System.Drawing.Point(216, 171);
            this.btnOpenRestoredEmployer.Name = "btnOpenRestoredEmployer";
            this.btnOpenRestoredEmployer.Size = new System.Drawing.Size(162, 23);
            this.btnOpenRestoredEmployer.TabIndex = 1;
            this.btnOpenRestoredEmployer.Text = "Open Restored Employer";
            this.btnOpenRestoredEmployer.UseVisualStyleBackColor = true;
            this.btnOpenRestoredEmployer.Click += new System.EventHandler(this.btnOpenRestoredEmployer_Click);
            // 
            // TpmRestorePayrollDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(605, 212);
            this.Controls.Add(this.tabRestore);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TpmRestorePayrollDialog";
            this.Text = "Belvovan Cloud";
            this.Load += new System.EventHandler(this.TpmRestorePayrollDialog_Load);
            this.tabRestore.ResumeLayout(false);
            this.selectEmployerPage.ResumeLayout(false);
            this.selectEmployerPage.PerformLayout();
            this.selectVersionPage.ResumeLayout(false);
            this.selectVersionPage.PerformLayout();
            this.restoreCompletePage.ResumeLayout(false);
            this.restoreCompletePage.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabControl tabRestore;
        private System.Windows.Forms.TabPage selectEmployerPage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSelectEmployerCancel;
        private System.Windows.Forms.Button btnSelectEmployerNext;
        private System.Windows.Forms.ListView lvEmployers;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colEmployerReg;
        private System.Windows.Forms.TabPage selectVersionPage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnSelectVersionCancel;
        private System.Windows.Forms.Button btnSelectVersionNext;
        private System.Windows.Forms.ListView lvVersions;
        private System.Windows.Forms.ColumnHeader colVersionDate;
        private System.Windows.Forms.ColumnHeader colVersionAge;
        private System.Windows.Forms.TabPage restoreCompletePage;
        private System.Windows.Forms.Button btnOpenRestoredEmployer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblDisconnected;
    }
}
