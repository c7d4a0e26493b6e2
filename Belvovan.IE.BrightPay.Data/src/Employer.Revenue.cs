using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Belvovan.Utilities.Documents;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// The employer's year-end return (P35 declaration, P35L and P35LF figures and the ROS P35 file),
    /// the P60 print layout and the people a document can be e-mailed to.
    /// </summary>
    public partial class Employer
    {
        /// <summary>
        /// Where the last ROS P35 file was saved, so it can be found again.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string P35FileLocation
        {
            get { return _P35FileLocation; }
            set
            {
                if (_P35FileLocation != value)
                {
                    ReportPropertyChanging("P35FileLocation");
                    _P35FileLocation = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("P35FileLocation");
                }
            }
        }
        private string _P35FileLocation;

        /// <summary>
        /// The P60 layout printed (Resources/Templates/P60/&lt;name&gt;.xaml in the program); null reads as
        /// "Revenue", the English A4 layout.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string P60PrintTemplate
        {
            get { return _P60PrintTemplate ?? "Revenue"; }
            set
            {
                if (_P60PrintTemplate != value)
                {
                    ReportPropertyChanging("P60PrintTemplate");
                    _P60PrintTemplate = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("P60PrintTemplate");
                }
            }
        }
        private string _P60PrintTemplate;

        /// <summary>
        /// The address lines and Eircode that are set, one to a line.
        /// </summary>
        public string FullAddress
        {
            get { return string.Join(Environment.NewLine, new[] { AddressLine1, AddressLine2, AddressLine3, AddressLine4, Eircode }.Where(e => !string.IsNullOrEmpty(e))); }
        }

        /// <summary>
        /// The recipients offered when a document is e-mailed: the given employee (selected) first, then
        /// the client contacts that have an e-mail address.
        /// </summary>
        public List<RecipientOption> GetClientRecipientOptions(IEmailRecipient emailRecipient = null)
        {
            var recipientOptions = new List<RecipientOption>();

            var recipientOption = emailRecipient?.GetRecipientOption(true);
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
        /// The year's liabilities as returned on the P30s, and what was paid against them.
        /// </summary>
        public P35Declaration GetP35Declaration(Entities context)
        {
            var p30s = context.P30s.ToList();

            return new P35Declaration
            {
                Paye = p30s.Sum(e => e.Paye),
                Prsi = p30s.Sum(e => e.Prsi),
                Usc = p30s.Sum(e => e.Usc),
                Lpt = p30s.Sum(e => e.Lpt),
                TotalPaid = p30s.Sum(e => e.AmountPaid)
            };
        }

        /// <summary>
        /// The P35LF totals over the closed payslips of the given employees (all employees when none
        /// are given): taxable benefits, medical insurance, share-based remuneration, and the
        /// pension contributions by scheme type, each with the number of employees it covers.
        /// </summary>
        public P35Lf GetP35Lf(Entities context, IEnumerable<Employee> employees)
        {
            var payslips = (employees ?? context.Employees.ToList()).SelectMany(e => e.GetClosedPayslips()).ToList();
            var pensionSchemeDeductions = payslips.SelectMany(e => e.PensionSchemeDeductions).ToList();

            List<PensionSchemeDeduction> OfType(PensionSchemeType type) => pensionSchemeDeductions.Where(e => e.PensionScheme.PensionSchemeType == type).ToList();
            decimal EmployeeContributions(List<PensionSchemeDeduction> deductions) => deductions.Sum(e => e.EmployeeContributionAmount + e.EmployeeAdditionalVoluntaryContributionAmount);
            decimal EmployerContributions(List<PensionSchemeDeduction> deductions) => deductions.Sum(e => e.EmployerContributionAmount);
            int NumberOfEmployees(IEnumerable<PensionSchemeDeduction> deductions) => deductions.Select(e => e.Payslip.EmployeeId).Distinct().Count();

            var rbs = OfType(PensionSchemeType.Rbs);
            var prsa = OfType(PensionSchemeType.Prsa);
            var rac = OfType(PensionSchemeType.Rac);

            return new P35Lf
            {
                TaxableBenefits = payslips.Sum(e => e.NotionalPay),
                MedicalBenefits = payslips.Sum(e => e.NotionalPayOfMedicalInsurance),
                MedicalBenefitsNumberOfEmployees = payslips.Where(e => e.NotionalPayOfMedicalInsurance != 0).Select(e => e.EmployeeId).Distinct().Count(),
                ShareBasedRemuneration = payslips.Sum(e => e.ShareBasedRemuneration),
                ShareBasedRemunerationNumberOfEmployees = payslips.Where(e => e.ShareBasedRemuneration != 0).Select(e => e.EmployeeId).Distinct().Count(),
                Rbs = EmployeeContributions(rbs),
                RbsNumberOfEmployees = NumberOfEmployees(rbs.Where(e => e.EmployeeContributionAmount + e.EmployeeAdditionalVoluntaryContributionAmount != 0)),
                EmployerRbs = EmployerContributions(rbs),
                EmployerRbsNumberOfEmployees = NumberOfEmployees(rbs.Where(e => e.EmployerContributionAmount != 0)),
                Prsa = EmployeeContributions(prsa),
                PrsaNumberOfEmployees = NumberOfEmployees(prsa.Where(e => e.EmployeeContributionAmount + e.EmployeeAdditionalVoluntaryContributionAmount != 0)),
                EmployerPrsa = EmployerContributions(prsa),
                EmployerPrsaNumberOfEmployees = NumberOfEmployees(prsa.Where(e => e.EmployerContributionAmount != 0)),
                Rac = EmployeeContributions(rac),
                RacNumberOfEmployees = NumberOfEmployees(rac)
            };
        }

        /// <summary>
        /// Writes the year-end return for ROS: the employer, the declaration (P35), one P35L record per
        /// employee paid in the year (the Employee, Employment, PRSI, TaxDetails, LPTDetails and
        /// BenefitInKind elements, amounts in cent, dates as dd/MM/yyyy) and the P35LF totals. An
        /// amended return says so on the P35.
        /// </summary>
        public void SaveP35RosXmlFile(Entities context, string path, bool isAmended)
        {
            var declaration = GetP35Declaration(context);
            var employees = context.Employees.ToList().Where(e => e.GetClosedPayslips().Any()).ToList();
            var p35Lf = GetP35Lf(context, employees);

            new XDocument(
                new XElement("P35File",
                    new XAttribute("taxYear", Constants.StartOfPayrollCalendar.Year),
                    GetRosEmployerElement(),
                    new XElement("P35",
                        new XAttribute("amended", isAmended ? 1 : 0),
                        new XAttribute("tax", ToCent(declaration.Paye)),
                        new XAttribute("prsi", ToCent(declaration.Prsi)),
                        new XAttribute("usc", ToCent(declaration.Usc)),
                        new XAttribute("lpt", ToCent(declaration.Lpt)),
                        new XAttribute("liability", ToCent(declaration.TotalLiable)),
                        new XAttribute("paid", ToCent(declaration.TotalPaid)),
                        new XAttribute("refund", ToCent(declaration.Refund)),
                        new XAttribute("due", ToCent(declaration.Due))),
                    employees.Select(e => new XElement("P35L", e.GetRosEmploymentElements())),
                    new XElement("P35LF",
                        new XAttribute("taxableBenefits", ToCent(p35Lf.TaxableBenefits)),
                        new XAttribute("medicalInsurance", ToCent(p35Lf.MedicalBenefits)),
                        new XAttribute("shareBasedRemuneration", ToCent(p35Lf.ShareBasedRemuneration)),
                        new XAttribute("rbs", ToCent(p35Lf.Rbs)),
                        new XAttribute("employerRbs", ToCent(p35Lf.EmployerRbs)),
                        new XAttribute("prsa", ToCent(p35Lf.Prsa)),
                        new XAttribute("employerPrsa", ToCent(p35Lf.EmployerPrsa)),
                        new XAttribute("rac", ToCent(p35Lf.Rac)))))
                .Save(path);
        }

        /// <summary>
        /// The employer of a ROS P35 or P45 file: name, registration number, trade name, address
        /// lines and the Revenue contact (those not set are left out).
        /// </summary>
        internal XElement GetRosEmployerElement()
        {
            return new XElement("Employer",
                new XAttribute("name", Name ?? string.Empty),
                new XAttribute("number", EmployerRegistrationNumber ?? string.Empty),
                RosAttribute("tradename", TradeName),
                RosAttribute("address1", AddressLine1),
                RosAttribute("address2", AddressLine2),
                RosAttribute("address3", AddressLine3),
                RosAttribute("phone", RevenueContactPhoneNumber),
                RosAttribute("contact", RevenueContactName));
        }

        internal static XAttribute RosAttribute(string name, string value)
        {
            return string.IsNullOrEmpty(value) ? null : new XAttribute(name, value);
        }

        /// <summary>
        /// An amount as ROS files hold it: whole cent, e.g. 123.45 as "12345".
        /// </summary>
        internal static string ToCent(decimal value)
        {
            return decimal.Round(value * 100m, 0, MidpointRounding.AwayFromZero).ToString("0", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
