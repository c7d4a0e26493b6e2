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
        /// Writes the year-end return for ROS: the declaration (P35), one P35L record per employee
        /// paid in the year, and the P35LF totals. An amended return says so in its header.
        /// </summary>
        public void SaveP35RosXmlFile(Entities context, string path, bool isAmended)
        {
            var declaration = GetP35Declaration(context);
            var employees = context.Employees.ToList().Where(e => e.GetClosedPayslips().Any()).ToList();
            var p35Lf = GetP35Lf(context, employees);

            string Amount(decimal value) => value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);

            new XDocument(
                new XElement("P35File",
                    new XAttribute("taxYear", Constants.StartOfPayrollCalendar.Year),
                    new XAttribute("employerRegistrationNumber", EmployerRegistrationNumber ?? string.Empty),
                    new XAttribute("employerName", Name ?? string.Empty),
                    new XAttribute("isAmended", isAmended),
                    new XElement("P35",
                        new XAttribute("paye", Amount(declaration.Paye)),
                        new XAttribute("prsi", Amount(declaration.Prsi)),
                        new XAttribute("usc", Amount(declaration.Usc)),
                        new XAttribute("lpt", Amount(declaration.Lpt)),
                        new XAttribute("totalLiable", Amount(declaration.TotalLiable)),
                        new XAttribute("totalPaid", Amount(declaration.TotalPaid)),
                        new XAttribute("refund", Amount(declaration.Refund)),
                        new XAttribute("due", Amount(declaration.Due))),
                    employees.Select(employee =>
                    {
                        var last = employee.GetClosedPayslips().Last();
                        return new XElement("P35L",
                            new XAttribute("ppsNumber", employee.PpsNumber ?? string.Empty),
                            new XAttribute("employmentId", employee.EmploymentId ?? string.Empty),
                            new XAttribute("surname", employee.Surname ?? string.Empty),
                            new XAttribute("firstName", employee.Name ?? string.Empty),
                            employee.LeaveDate.HasValue ? new XAttribute("cessationDate", employee.LeaveDate.Value.ToString("yyyy-MM-dd")) : null,
                            new XAttribute("pay", Amount(last.CumulativePayeablePay - last.PreviousEmploymentPayeablePay)),
                            new XAttribute("tax", Amount(last.CumulativePaye - last.PreviousEmploymentPaye)),
                            new XAttribute("uscPay", Amount(last.CumulativeUscablePay - last.PreviousEmploymentUscablePay)),
                            new XAttribute("usc", Amount(last.CumulativeUsc - last.PreviousEmploymentUsc)),
                            new XAttribute("employeePrsi", Amount(last.CumulativeEmployeePrsi)),
                            new XAttribute("totalPrsi", Amount(last.CumulativeEmployeePrsi + last.CumulativeEmployerPrsi)),
                            new XAttribute("lpt", Amount(last.CumulativeLpt - employee.PreviousEmploymentLpt)),
                            employee.GetPrsiClasses().Select(e => new XElement("PrsiClass", new XAttribute("class", e.Name), new XAttribute("weeks", e.NumberOfWeeks))));
                    }),
                    new XElement("P35LF",
                        new XAttribute("taxableBenefits", Amount(p35Lf.TaxableBenefits)),
                        new XAttribute("medicalInsurance", Amount(p35Lf.MedicalBenefits)),
                        new XAttribute("shareBasedRemuneration", Amount(p35Lf.ShareBasedRemuneration)),
                        new XAttribute("rbs", Amount(p35Lf.Rbs)),
                        new XAttribute("employerRbs", Amount(p35Lf.EmployerRbs)),
                        new XAttribute("prsa", Amount(p35Lf.Prsa)),
                        new XAttribute("employerPrsa", Amount(p35Lf.EmployerPrsa)),
                        new XAttribute("rac", Amount(p35Lf.Rac)))))
                .Save(path);
        }
    }
}
