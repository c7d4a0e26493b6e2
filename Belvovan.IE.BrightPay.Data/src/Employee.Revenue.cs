using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// The employee's cessation (P45) and end-of-year (P60, P35L) figures, the previous employment
    /// details a P45 Part 3 shows, and the number-coded fields an import writes.
    /// </summary>
    public partial class Employee : IEmailRecipient
    {
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string PreviousEmploymentEmployerRegistrationNumber
        {
            get { return _PreviousEmploymentEmployerRegistrationNumber; }
            set
            {
                if (_PreviousEmploymentEmployerRegistrationNumber != value)
                {
                    ReportPropertyChanging("PreviousEmploymentEmployerRegistrationNumber");
                    _PreviousEmploymentEmployerRegistrationNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PreviousEmploymentEmployerRegistrationNumber");
                }
            }
        }
        private string _PreviousEmploymentEmployerRegistrationNumber;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? PreviousEmploymentLeaveDate
        {
            get { return _PreviousEmploymentLeaveDate; }
            set
            {
                if (_PreviousEmploymentLeaveDate != value)
                {
                    ReportPropertyChanging("PreviousEmploymentLeaveDate");
                    _PreviousEmploymentLeaveDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreviousEmploymentLeaveDate");
                }
            }
        }
        private DateTime? _PreviousEmploymentLeaveDate;

        /// <summary>
        /// LPT deducted in a previous employment this year; the year's LPT less this is what this
        /// employment deducted.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal PreviousEmploymentLpt
        {
            get { return _PreviousEmploymentLpt; }
            set
            {
                if (_PreviousEmploymentLpt != value)
                {
                    ReportPropertyChanging("PreviousEmploymentLpt");
                    _PreviousEmploymentLpt = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreviousEmploymentLpt");
                }
            }
        }
        private decimal _PreviousEmploymentLpt;

        /// <summary>
        /// Where the last ROS P45 file was saved, so it can be found again.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string P45FileLocation
        {
            get { return _P45FileLocation; }
            set
            {
                if (_P45FileLocation != value)
                {
                    ReportPropertyChanging("P45FileLocation");
                    _P45FileLocation = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("P45FileLocation");
                }
            }
        }
        private string _P45FileLocation;

        /// <summary>
        /// The P45 is committed with the leave date: an employee with a leave date has left.
        /// </summary>
        public bool IsP45Flagged => LeaveDate.HasValue;

        public void FlagP45(DateTime leaveDate)
        {
            LeaveDate = leaveDate;
        }

        /// <summary>
        /// Takes the leave date off again; a P45 file written for it no longer stands.
        /// </summary>
        public void UndoP45()
        {
            LeaveDate = null;
            P45FileLocation = null;
        }

        /// <summary>
        /// The pay, tax, USC and PRSI of this employment up to the leave date, written for ROS in the
        /// layout of the P35 file: the employer and a P45 holding the employment's elements.
        /// </summary>
        public void SaveP45RosXmlFile(string path)
        {
            new XDocument(
                new XElement("P45File",
                    new XAttribute("taxYear", Constants.StartOfPayrollCalendar.Year),
                    Context.Employer.GetRosEmployerElement(),
                    new XElement("P45", GetRosEmploymentElements())))
                .Save(path);
        }

        /// <summary>
        /// The employment's figures for the year as a ROS P35L (or P45) holds them: Employee (name,
        /// address, date of birth, PPS and works number), Employment (start and end dates), PRSI
        /// (employee and total PRSI, insurable weeks and the weeks of each class), TaxDetails (basis
        /// 1 cumulative, 2 week 1, 3 exclusion order; pay, tax, pay for USC and USC of this
        /// employment), LPTDetails and BenefitInKind (medical insurance). Amounts are in cent,
        /// dates dd/MM/yyyy.
        /// </summary>
        internal IEnumerable<XElement> GetRosEmploymentElements()
        {
            var p60 = GetP60();
            var closedPayslips = GetClosedPayslips();
            string Date(DateTime? value) => value?.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

            yield return new XElement("Employee",
                Employer.RosAttribute("firstName", Name),
                Employer.RosAttribute("surname", Surname),
                Employer.RosAttribute("address1", AddressLine1),
                Employer.RosAttribute("address2", AddressLine2),
                Employer.RosAttribute("address3", AddressLine3),
                Employer.RosAttribute("dob", Date(DateOfBirth)),
                Employer.RosAttribute("ppsn", PpsNumber),
                Employer.RosAttribute("works", WorksNumber));
            yield return new XElement("Employment",
                Employer.RosAttribute("start", Date(StartDate)),
                Employer.RosAttribute("end", Date(LeaveDate)));
            yield return new XElement("PRSI",
                new XAttribute("employee", Employer.ToCent(p60.EmployeePrsi)),
                new XAttribute("total", Employer.ToCent(p60.TotalPrsi)),
                new XAttribute("weeks", p60.InsurableWeeks),
                GetPrsiClasses().Select(e => new XElement("PRSIClass", new XAttribute("class", e.Name.Replace('O', '0')), new XAttribute("weeks", e.NumberOfWeeks))));
            yield return new XElement("TaxDetails",
                new XAttribute("basis", HasPayeExclusionOrder ? 3 : CalculationBasis == CalculationBasis.Cumulative ? 1 : CalculationBasis == CalculationBasis.WeekOne ? 2 : 0),
                new XAttribute("pay", Employer.ToCent(p60.Pay)),
                new XAttribute("tax", Employer.ToCent(p60.Tax)),
                new XAttribute("grossPay", Employer.ToCent(p60.UscablePay)),
                new XAttribute("usc", Employer.ToCent(p60.Usc)),
                new XAttribute("ib", 0));
            yield return new XElement("LPTDetails", new XAttribute("amount", Employer.ToCent(p60.Lpt)));
            yield return new XElement("BenefitInKind", new XAttribute("medicalinsurance", Employer.ToCent(closedPayslips.Sum(e => e.NotionalPayOfMedicalInsurance))));
        }

        /// <summary>
        /// A P60 is given to an employee paid in the year who is still employed at the year end.
        /// </summary>
        public bool IsP60Applicable()
        {
            return (!LeaveDate.HasValue || LeaveDate.Value >= Constants.StartOfFollowingPayrollCalendar) && GetClosedPayslips().Any();
        }

        /// <summary>
        /// The year's figures for this employment, as the P60 template's field map reads them.
        /// </summary>
        public P60 GetP60()
        {
            var last = GetClosedPayslips().LastOrDefault();
            var employer = Context.Employer;

            return new P60
            {
                Year = Constants.StartOfPayrollCalendar.Year,
                EmployerName = employer.Name,
                EmployerRegistrationNumber = employer.EmployerRegistrationNumber,
                EmployerAddress = employer.FullAddress,
                EmployeeName = FullName,
                PpsNumber = PpsNumber,
                WorksNumber = WorksNumber,
                Basis = CalculationBasis.GetDescription(),
                Pay = last != null ? last.CumulativePayeablePay - last.PreviousEmploymentPayeablePay : StartingCumulativePayeablePay,
                Tax = last != null ? last.CumulativePaye - last.PreviousEmploymentPaye : StartingCumulativePaye,
                UscablePay = last != null ? last.CumulativeUscablePay - last.PreviousEmploymentUscablePay : StartingCumulativeUscablePay,
                Usc = last != null ? last.CumulativeUsc - last.PreviousEmploymentUsc : StartingCumulativeUsc,
                EmployeePrsi = last?.CumulativeEmployeePrsi ?? StartingCumulativeEmployeePrsi,
                TotalPrsi = last != null ? last.CumulativeEmployeePrsi + last.CumulativeEmployerPrsi : StartingCumulativeEmployeePrsi + StartingCumulativeEmployerPrsi,
                InsurableWeeks = last?.CumulativeInsurableWeeks ?? StartingCumulativePrsiClasses.Sum(e => e.NumberOfWeeks),
                PrsiClass = GetPrsiClasses().FirstOrDefault()?.Name,
                Lpt = last != null ? last.CumulativeLpt - PreviousEmploymentLpt : StartingCumulativeLpt
            };
        }

        /// <summary>
        /// The closed payslips in period order.
        /// </summary>
        public List<Payslip> GetClosedPayslips()
        {
            return Payslips.Where(e => !e.IsOpen).OrderBy(e => e.Period.EndDate).ToList();
        }

        /// <summary>
        /// The PRSI classes of the year in the order first used, with their insurable weeks: the
        /// starting classes, then those of the closed payslips.
        /// </summary>
        public P35PrsiClass[] GetPrsiClasses()
        {
            var prsiClasses = new List<P35PrsiClass>();

            void Add(string name, int numberOfWeeks)
            {
                if (string.IsNullOrEmpty(name))
                    return;
                var prsiClass = prsiClasses.FirstOrDefault(e => e.Name == name);
                if (prsiClass == null)
                    prsiClasses.Add(new P35PrsiClass(name, numberOfWeeks));
                else
                    prsiClass.NumberOfWeeks += numberOfWeeks;
            }

            foreach (var startingCumulativePrsiClass in StartingCumulativePrsiClasses)
                Add(startingCumulativePrsiClass.PrisSubclass, startingCumulativePrsiClass.NumberOfWeeks);

            foreach (var payslip in GetClosedPayslips())
                Add(payslip.EmployeePrsiSubclassDisplayName, payslip.InsurableWeeks);

            return prsiClasses.ToArray();
        }

        public bool HasPayslipsWithDepartments()
        {
            return Payslips.Any(e => e.DepartmentAssociations.Any());
        }

        /// <summary>
        /// Directorship by yes or no, as imports give it: yes keeps a directorship already set and
        /// otherwise makes the employee a proprietary director.
        /// </summary>
        public bool IsDirectorDuringYear
        {
            get { return Directorship != Directorship.None; }
            set { Directorship = !value ? Directorship.None : Directorship == Directorship.None ? Directorship.Proprietary : Directorship; }
        }

        // The fixed ids imports write for the number-coded fields (see CalculationBasisId, GenderId,
        // PaymentMethodId and PaymentCalculationMethodId): the enums' numbers.
        public long CalculationBasisId { get { return (long)CalculationBasis; } set { CalculationBasis = (CalculationBasis)value; } }
        public long GenderId { get { return (long)Gender; } set { Gender = (Gender)value; } }
        public long PaymentMethodId { get { return (long)PaymentMethod; } set { PaymentMethod = (PaymentMethod)value; } }
        public long PaymentCalculationMethodId { get { return (long)PaymentCalculationMethod; } set { PaymentCalculationMethod = (PaymentCalculationMethod)value; } }

        // Pension-related deduction (PRD) ended in 2018 and illness benefit paid before the start is
        // not carried into this year's calculation: imports that give these figures set them here,
        // and they are not kept.
        public long PrdCalculationMethodId { get; set; }
        public decimal PreviousEmploymentPrdablePay { get; set; }
        public decimal PreviousEmploymentPrd { get; set; }
        public decimal StartingCumulativePrdablePay { get; set; }
        public decimal StartingCumulativePrd { get; set; }
        public decimal StartingCumulativeIllnessBenefit { get; set; }
    }

    /// <summary>
    /// One employee's end-of-year certificate figures.
    /// </summary>
    public class P60
    {
        public int Year { get; set; }
        public string EmployerName { get; set; }
        public string EmployerRegistrationNumber { get; set; }
        public string EmployerAddress { get; set; }
        public string EmployeeName { get; set; }
        public string PpsNumber { get; set; }
        public string WorksNumber { get; set; }
        public string Basis { get; set; }
        public decimal Pay { get; set; }
        public decimal Tax { get; set; }
        public decimal UscablePay { get; set; }
        public decimal Usc { get; set; }
        public decimal EmployeePrsi { get; set; }
        public decimal TotalPrsi { get; set; }
        public int InsurableWeeks { get; set; }
        public string PrsiClass { get; set; }
        public decimal Lpt { get; set; }
    }
}
