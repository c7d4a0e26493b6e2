using System.Configuration;

namespace Belvovan.UK.BrightPay.Properties
{
    /// <summary>
    /// The user's settings of the UK desktop program, kept per user in user.config.
    /// Print sizes and margins are in inches.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings) Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string AgentCisSenderId
        {
            get { return (string) this[nameof(AgentCisSenderId)]; }
            set { this[nameof(AgentCisSenderId)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string AgentPayeSenderId
        {
            get { return (string) this[nameof(AgentPayeSenderId)]; }
            set { this[nameof(AgentPayeSenderId)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string AgentPayeSenderPassword
        {
            get { return (string) this[nameof(AgentPayeSenderPassword)]; }
            set { this[nameof(AgentPayeSenderPassword)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string BureauStatisticsReportDefinition
        {
            get { return (string) this[nameof(BureauStatisticsReportDefinition)]; }
            set { this[nameof(BureauStatisticsReportDefinition)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DataPath
        {
            get { return (string) this[nameof(DataPath)]; }
            set { this[nameof(DataPath)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public Belvovan.UK.BrightPay.Data.EmployeeNameDisplayStyle EmployeeNameDisplayStyle
        {
            get { return (Belvovan.UK.BrightPay.Data.EmployeeNameDisplayStyle) this[nameof(EmployeeNameDisplayStyle)]; }
            set { this[nameof(EmployeeNameDisplayStyle)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public Belvovan.UK.BrightPay.Data.EmployeeOrderingMethod EmployeeOrderingMethod
        {
            get { return (Belvovan.UK.BrightPay.Data.EmployeeOrderingMethod) this[nameof(EmployeeOrderingMethod)]; }
            set { this[nameof(EmployeeOrderingMethod)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string FirstRunDateTime
        {
            get { return (string) this[nameof(FirstRunDateTime)]; }
            set { this[nameof(FirstRunDateTime)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsAgentCredentialsForced
        {
            get { return (bool) this[nameof(IsAgentCredentialsForced)]; }
            set { this[nameof(IsAgentCredentialsForced)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsAgentCredentialsUsed
        {
            get { return (bool) this[nameof(IsAgentCredentialsUsed)]; }
            set { this[nameof(IsAgentCredentialsUsed)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsAgreedToEmailTerms
        {
            get { return (bool) this[nameof(IsAgreedToEmailTerms)]; }
            set { this[nameof(IsAgreedToEmailTerms)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsCjrsPrpWarningDisabled
        {
            get { return (bool) this[nameof(IsCjrsPrpWarningDisabled)]; }
            set { this[nameof(IsCjrsPrpWarningDisabled)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool IsConnectionResiliencyEnabled
        {
            get { return (bool) this[nameof(IsConnectionResiliencyEnabled)]; }
            set { this[nameof(IsConnectionResiliencyEnabled)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsNestDelegateCredentialsForced
        {
            get { return (bool) this[nameof(IsNestDelegateCredentialsForced)]; }
            set { this[nameof(IsNestDelegateCredentialsForced)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsNestDelegateCredentialsUsed
        {
            get { return (bool) this[nameof(IsNestDelegateCredentialsUsed)]; }
            set { this[nameof(IsNestDelegateCredentialsUsed)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsNotPrintIgnoredCodingNotices
        {
            get { return (bool) this[nameof(IsNotPrintIgnoredCodingNotices)]; }
            set { this[nameof(IsNotPrintIgnoredCodingNotices)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsPaymentsServicePromoDisabled
        {
            get { return (bool) this[nameof(IsPaymentsServicePromoDisabled)]; }
            set { this[nameof(IsPaymentsServicePromoDisabled)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsPersistentFileConnectionDisabled
        {
            get { return (bool) this[nameof(IsPersistentFileConnectionDisabled)]; }
            set { this[nameof(IsPersistentFileConnectionDisabled)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsSmartPensionAdvisor
        {
            get { return (bool) this[nameof(IsSmartPensionAdvisor)]; }
            set { this[nameof(IsSmartPensionAdvisor)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool IsSmartPensionAdvisorAutoGuess
        {
            get { return (bool) this[nameof(IsSmartPensionAdvisorAutoGuess)]; }
            set { this[nameof(IsSmartPensionAdvisorAutoGuess)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool IsUnsentRtiSubmissionsWarningEnabled
        {
            get { return (bool) this[nameof(IsUnsentRtiSubmissionsWarningEnabled)]; }
            set { this[nameof(IsUnsentRtiSubmissionsWarningEnabled)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LicenceFolderPath
        {
            get { return (string) this[nameof(LicenceFolderPath)]; }
            set { this[nameof(LicenceFolderPath)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LicenceString
        {
            get { return (string) this[nameof(LicenceString)]; }
            set { this[nameof(LicenceString)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Info")]
        public Belvovan.Utilities.LogItemLevel LogLevel
        {
            get { return (Belvovan.Utilities.LogItemLevel) this[nameof(LogLevel)]; }
            set { this[nameof(LogLevel)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string NestDelegateId
        {
            get { return (string) this[nameof(NestDelegateId)]; }
            set { this[nameof(NestDelegateId)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string NestDelegatePassword
        {
            get { return (string) this[nameof(NestDelegatePassword)]; }
            set { this[nameof(NestDelegatePassword)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string PayslipExportPath
        {
            get { return (string) this[nameof(PayslipExportPath)]; }
            set { this[nameof(PayslipExportPath)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0.5")]
        public double PrintBottomMargin
        {
            get { return (double) this[nameof(PrintBottomMargin)]; }
            set { this[nameof(PrintBottomMargin)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool PrintIsAutoScale
        {
            get { return (bool) this[nameof(PrintIsAutoScale)]; }
            set { this[nameof(PrintIsAutoScale)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool PrintIsLandscape
        {
            get { return (bool) this[nameof(PrintIsLandscape)]; }
            set { this[nameof(PrintIsLandscape)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0.5")]
        public double PrintLeftMargin
        {
            get { return (double) this[nameof(PrintLeftMargin)]; }
            set { this[nameof(PrintLeftMargin)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("11.69")]
        public double PrintPageHeight
        {
            get { return (double) this[nameof(PrintPageHeight)]; }
            set { this[nameof(PrintPageHeight)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("8.27")]
        public double PrintPageWidth
        {
            get { return (double) this[nameof(PrintPageWidth)]; }
            set { this[nameof(PrintPageWidth)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0.5")]
        public double PrintRightMargin
        {
            get { return (double) this[nameof(PrintRightMargin)]; }
            set { this[nameof(PrintRightMargin)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public double PrintScale
        {
            get { return (double) this[nameof(PrintScale)]; }
            set { this[nameof(PrintScale)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0.5")]
        public double PrintTopMargin
        {
            get { return (double) this[nameof(PrintTopMargin)]; }
            set { this[nameof(PrintTopMargin)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public Belvovan.Utilities.ProxyType ProxyType
        {
            get { return (Belvovan.Utilities.ProxyType) this[nameof(ProxyType)]; }
            set { this[nameof(ProxyType)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string RandomDataEmployeeEmailPattern
        {
            get { return (string) this[nameof(RandomDataEmployeeEmailPattern)]; }
            set { this[nameof(RandomDataEmployeeEmailPattern)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string RecentEmailRecipients
        {
            get { return (string) this[nameof(RecentEmailRecipients)]; }
            set { this[nameof(RecentEmailRecipients)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string RecentFiles
        {
            get { return (string) this[nameof(RecentFiles)]; }
            set { this[nameof(RecentFiles)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("EmployerName;EmployerReference;LastOpenedDate")]
        public string RecentFilesColumns
        {
            get { return (string) this[nameof(RecentFilesColumns)]; }
            set { this[nameof(RecentFilesColumns)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("LastOpenedDate")]
        public string RecentFilesOrderBy
        {
            get { return (string) this[nameof(RecentFilesOrderBy)]; }
            set { this[nameof(RecentFilesOrderBy)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Descending")]
        public System.ComponentModel.ListSortDirection RecentFilesOrderDirection
        {
            get { return (System.ComponentModel.ListSortDirection) this[nameof(RecentFilesOrderDirection)]; }
            set { this[nameof(RecentFilesOrderDirection)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SnapshotsDirectoryPath
        {
            get { return (string) this[nameof(SnapshotsDirectoryPath)]; }
            set { this[nameof(SnapshotsDirectoryPath)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public Belvovan.UK.BrightPay.Data.SubcontractorNameDisplayStyle SubcontractorNameDisplayStyle
        {
            get { return (Belvovan.UK.BrightPay.Data.SubcontractorNameDisplayStyle) this[nameof(SubcontractorNameDisplayStyle)]; }
            set { this[nameof(SubcontractorNameDisplayStyle)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public Belvovan.UK.BrightPay.Data.SubcontractorOrderingMethod SubcontractorOrderingMethod
        {
            get { return (Belvovan.UK.BrightPay.Data.SubcontractorOrderingMethod) this[nameof(SubcontractorOrderingMethod)]; }
            set { this[nameof(SubcontractorOrderingMethod)] = value; }
        }

        /// <summary>The e-mail settings of each kind of document (Data.DocumentSettings), as JSON.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DocumentSettings
        {
            get { return (string) this[nameof(DocumentSettings)]; }
            set { this[nameof(DocumentSettings)] = value; }
        }
    }
}
