using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The employer as a contractor in the Construction Industry Scheme: the gateway password of its
    /// CIS submissions and the default wording of the statements e-mailed to subcontractors.
    /// </summary>
    public partial class Employer
    {
        /// <summary>
        /// The gateway password the CIS submissions are sent with, where it differs from the RTI one.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string HmrcCisPassword
        {
            get
            {
                return _HmrcCisPassword;
            }
            set
            {
                if (_HmrcCisPassword != value)
                {
                    ReportPropertyChanging("HmrcCisPassword");
                    _HmrcCisPassword = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HmrcCisPassword");
                }
            }
        }
        private string _HmrcCisPassword;

        public void UseDefaultSubcontractorPayslipEmailSettings()
        {
            SubcontractorPayslipEmailSubject = "Payment and Deduction Statement";
            SubcontractorPayslipEmailBody = "Please find your payment and deduction statement attached.";
        }

        /// <summary>
        /// The employer's details were edited: the submissions not sent yet take its current
        /// references (tax office, UTR and accounts office) and are stamped again.
        /// </summary>
        public void OnEdit(Entities context)
        {
            foreach (GatewaySubmission submission in context.GatewaySubmissions.Where(e => e.Status == GatewaySubmissionStatus.ReadyToSend).ToList())
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(submission.Xml);
                SetText(document, "//*[local-name()='Key'][@Type='TaxOfficeNumber']", EmployerPayeOfficeNumber);
                SetText(document, "//*[local-name()='Key'][@Type='TaxOfficeReference']", EmployerPayeReferenceNumber);
                SetText(document, "//*[local-name()='Contractor']/*[local-name()='UTR']", Utr);
                SetText(document, "//*[local-name()='Contractor']/*[local-name()='AOref'] | //*[local-name()='EmpRefs']/*[local-name()='AORef']", AccountsOfficeReference);
                Gateway.StampIRmark(document);
                submission.Xml = document.OuterXml;
            }
        }

        private static void SetText(XmlDocument document, string xpath, string value)
        {
            foreach (XmlNode node in document.SelectNodes(xpath))
            {
                node.InnerText = value ?? string.Empty;
            }
        }
    }
}
