using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.IO;
using System.Runtime.Serialization;
using Belvovan.Utilities.Documents;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The employer's document settings as the document screens use them: the recipients a document
    /// can be e-mailed to, the logo printed on documents, the templates and texts a new file starts
    /// with, and the settings of a new employer (company registration number, file password).
    /// </summary>
    public partial class Employer
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Crn
        {
            get
            {
                return _Crn;
            }
            set
            {
                if (_Crn != value)
                {
                    ReportPropertyChanging("Crn");
                    _Crn = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Crn");
                }
            }
        }
        private string _Crn;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                if (_Password != value)
                {
                    ReportPropertyChanging("Password");
                    _Password = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Password");
                }
            }
        }
        private string _Password;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsRandomlyGenerated
        {
            get
            {
                return _IsRandomlyGenerated;
            }
            set
            {
                if (_IsRandomlyGenerated != value)
                {
                    ReportPropertyChanging("IsRandomlyGenerated");
                    _IsRandomlyGenerated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsRandomlyGenerated");
                }
            }
        }
        private bool _IsRandomlyGenerated;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsPasswordProtected
        {
            get
            {
                return _PayslipIsPasswordProtected;
            }
            set
            {
                if (_PayslipIsPasswordProtected != value)
                {
                    ReportPropertyChanging("PayslipIsPasswordProtected");
                    _PayslipIsPasswordProtected = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsPasswordProtected");
                }
            }
        }
        private bool _PayslipIsPasswordProtected;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string SubcontractorPayslipExportFileName
        {
            get
            {
                return _SubcontractorPayslipExportFileName;
            }
            set
            {
                if (_SubcontractorPayslipExportFileName != value)
                {
                    ReportPropertyChanging("SubcontractorPayslipExportFileName");
                    _SubcontractorPayslipExportFileName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SubcontractorPayslipExportFileName");
                }
            }
        }
        private string _SubcontractorPayslipExportFileName;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string SubcontractorP60ExportFileName
        {
            get
            {
                return _SubcontractorP60ExportFileName;
            }
            set
            {
                if (_SubcontractorP60ExportFileName != value)
                {
                    ReportPropertyChanging("SubcontractorP60ExportFileName");
                    _SubcontractorP60ExportFileName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SubcontractorP60ExportFileName");
                }
            }
        }
        private string _SubcontractorP60ExportFileName;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public byte[] Logo
        {
            get
            {
                return _Logo;
            }
            set
            {
                if (_Logo != value)
                {
                    ReportPropertyChanging("Logo");
                    _Logo = (byte[])value;
                    ReportPropertyChanged("Logo");
                }
            }
        }
        private byte[] _Logo;

        #endregion

        /// <summary>
        /// The recipients offered when a document is e-mailed: the given employee or subcontractor
        /// (selected) first, then the client contacts that have an e-mail address.
        /// </summary>
        public List<RecipientOption> GetClientRecipientOptions(IEmailRecipient emailRecipient = null)
        {
            List<RecipientOption> recipientOptions = new List<RecipientOption>();
            RecipientOption recipientOption = emailRecipient?.GetRecipientOption(true);
            if (recipientOption != null)
            {
                recipientOptions.Add(recipientOption);
            }

            if (!string.IsNullOrEmpty(ClientContactEmail))
            {
                recipientOptions.Add(new RecipientOption("CLIENT", ClientContactName, ClientContactEmail, null));
            }

            if (!string.IsNullOrEmpty(ClientContactEmailAlt))
            {
                recipientOptions.Add(new RecipientOption("CLIENT", ClientContactNameAlt, ClientContactEmailAlt, null));
            }

            return recipientOptions;
        }

        /// <summary>
        /// Writes the logo to a file in the temporary folder for a document template to show, and
        /// returns its path; null without a logo. The file is named after the employer (written again
        /// each time), or, with isUniqueFileName, given a name of its own.
        /// </summary>
        public string SaveLogoTempFile(bool isUniqueFileName)
        {
            if (Logo == null || Logo.Length == 0)
            {
                return null;
            }

            string path = Path.Combine(Path.GetTempPath(), "BrightPayLogo-" + (isUniqueFileName ? System.Guid.NewGuid().ToString("N") : Guid) + ".img");
            File.WriteAllBytes(path, Logo);
            return path;
        }

        /// <summary>
        /// Gives every document setting that is not set its default: the first template offered for
        /// each document and the standard subjects, messages and file names.
        /// </summary>
        public void RestoreDefaultDocumentSettings()
        {
            string year = Constants.StartOfPayrollCalendar.ToString("yy") + "-" + Constants.StartOfFollowingPayrollCalendar.ToString("yy");
            PayslipPrintTemplate = Default(PayslipPrintTemplate, "BrightPay-A4");
            PayslipEmailTemplate = Default(PayslipEmailTemplate, "UK-BrightPay-" + year + "-Payslip-A5-Single");
            PayslipExportTemplate = Default(PayslipExportTemplate, "BrightPay-A5");
            PayslipExportFileName = Default(PayslipExportFileName, "Payslip [works-number] [first-name] [surname] [period-type] [period-number]");
            PayslipEmailSubject = Default(PayslipEmailSubject, "Payslip");
            PayslipEmailBody = Default(PayslipEmailBody, "Please find your payslip attached.");
            P45PrintTemplate = Default(P45PrintTemplate, "Hmrc");
            P45EmailTemplate = Default(P45EmailTemplate, "UK-Hmrc-P45");
            P45ExportTemplate = Default(P45ExportTemplate, "Hmrc");
            P45ExportFileName = Default(P45ExportFileName, "P45 [works-number] [first-name] [surname]");
            P45EmailSubject = Default(P45EmailSubject, "P45");
            P45EmailBody = Default(P45EmailBody, "Please find your P45 attached.");
            P60PrintTemplate = Default(P60PrintTemplate, "BrightPay");
            P60EmailTemplate = Default(P60EmailTemplate, "UK-BrightPay-P60-" + year + "-A4");
            P60ExportTemplate = Default(P60ExportTemplate, "BrightPay");
            P60ExportFileName = Default(P60ExportFileName, "P60 [works-number] [first-name] [surname] [tax-year-end-date]");
            P60EmailSubject = Default(P60EmailSubject, "P60");
            P60EmailBody = Default(P60EmailBody, "Please find your P60 attached.");
            P11DExportFileName = Default(P11DExportFileName, "P11D [works-number] [first-name] [surname]");
            P11DEmailSubject = Default(P11DEmailSubject, "P11D");
            P11DEmailBody = Default(P11DEmailBody, "Please find your P11D attached.");
            SubcontractorPayslipPrintTemplate = Default(SubcontractorPayslipPrintTemplate, "Hmrc");
            SubcontractorPayslipEmailTemplate = Default(SubcontractorPayslipEmailTemplate, "UK-HMRC-CISPDS-A4");
            SubcontractorPayslipExportTemplate = Default(SubcontractorPayslipExportTemplate, "Hmrc");
            SubcontractorPayslipExportFileName = Default(SubcontractorPayslipExportFileName, "Payment and Deduction Statement [works-number] [trading-name] [period-type] [period-number]");
            SubcontractorPayslipEmailSubject = Default(SubcontractorPayslipEmailSubject, "Payment and Deduction Statement");
            SubcontractorPayslipEmailBody = Default(SubcontractorPayslipEmailBody, "Please find your payment and deduction statement attached.");
            SubcontractorP60ExportFileName = Default(SubcontractorP60ExportFileName, "Subcontractor Year End Statement [works-number] [trading-name]");
        }

        private static string Default(string value, string defaultValue)
        {
            return string.IsNullOrWhiteSpace(value) ? defaultValue : value;
        }
    }
}
