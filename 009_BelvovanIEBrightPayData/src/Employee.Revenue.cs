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
        /// The pay, tax, USC and PRSI of this employment up to the leave date, written for ROS.
        /// </summary>
        public void SaveP45RosXmlFile(string path)
        {
            var employer = Context.Employer;
            var last = GetClosedPayslips().LastOrDefault();

            string Amount(decimal value) => value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);

            new XDocument(
                new XElement("P45File",
                    new XAttribute("taxYear", Constants.StartOfPayrollCalendar.Year),
                    new XAttribute("employerRegistrationNumber", employer.EmployerRegistrationNumber ?? string.Empty),
                    new XAttribute("employerName", employer.Name ?? string.Empty),
                    new XElement("P45",
                        new XAttribute("ppsNumber", PpsNumber ?? string.Empty),
                        new XAttribute("employmentId", EmploymentId ?? string.Empty),
                        new XAttribute("surname", Surname ?? string.Empty),
                        new XAttribute("firstName", Name ?? string.Empty),
                        new XAttribute("address", FullAddress ?? string.Empty),
                        StartDate.HasValue ? new XAttribute("commencementDate", StartDate.Value.ToString("yyyy-MM-dd")) : null,
                        new XAttribute("cessationDate", LeaveDate.Value.ToString("yyyy-MM-dd")),
                        new XAttribute("basis", CalculationBasis),
                        new XAttribute("pay", Amount(last != null ? last.CumulativePayeablePay - last.PreviousEmploymentPayeablePay : 0m)),
                        new XAttribute("tax", Amount(last != null ? last.CumulativePaye - last.PreviousEmploymentPaye : 0m)),
                        new XAttribute("uscPay", Amount(last != null ? last.CumulativeUscablePay - last.PreviousEmploymentUscablePay : 0m)),
                        new XAttribute("usc", Amount(last != null ? last.CumulativeUsc - last.PreviousEmploymentUsc : 0m)),
                        new XAttribute("employeePrsi", Amount(last?.CumulativeEmployeePrsi ?? 0m)),
                        new XAttribute("totalPrsi", Amount(last != null ? last.CumulativeEmployeePrsi + last.CumulativeEmployerPrsi : 0m)),
                        new XAttribute("lpt", Amount(last != null ? last.CumulativeLpt - PreviousEmploymentLpt : 0m)),
                        GetPrsiClasses().Select(e => new XElement("PrsiClass", new XAttribute("class", e.Name), new XAttribute("weeks", e.NumberOfWeeks))))))
                .Save(path);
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
