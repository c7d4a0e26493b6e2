using System;
using System.ComponentModel;
using System.Linq;
using Belvovan.Utilities;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data.Dps
{
    /// <summary>
    /// A notice HMRC issued to the employer about an employee (a P6, P6B or P9 tax code, or the
    /// start or stop of a student or postgraduate loan), as retrieved by DpsConnector. It is
    /// actionable when it names an employee of the file and would change the employee's details
    /// for this tax year.
    /// </summary>
    public class EmployeeCodingNotice : INotifyPropertyChanged
    {
        private bool _isSelected;

        public EmployeeCodingNoticeType Type { get; set; }
        public int SequenceNumber { get; set; }
        public DateTime IssueDate { get; set; }
        public DateTime? EffectiveDate { get; set; }
        public string NationalInsuranceNumber { get; set; }
        public string WorksNumber { get; set; }
        public string Forename { get; set; }
        public string Surname { get; set; }

        /// <summary>
        /// The tax code of a P6, P6B or P9, and whether it is operated on a week 1/month 1 basis.
        /// </summary>
        public string TaxCode { get; set; }
        public bool IsWeek1Month1 { get; set; }

        /// <summary>
        /// The pay and tax of the employee's earlier employments in the year, on a P6.
        /// </summary>
        public decimal? PreviousPay { get; set; }
        public decimal? PreviousTax { get; set; }

        /// <summary>
        /// The student loan plan of an SL1.
        /// </summary>
        public StudentLoanPlan? StudentLoanPlan { get; set; }

        /// <summary>
        /// The employee the notice was matched to: by National Insurance number, else by works
        /// number and surname. Null when none is.
        /// </summary>
        public Employee Employee { get; private set; }

        public bool IsActionable { get; private set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected))); }
        }

        public string EmployeeName => Employee?.FullName ?? (Forename + " " + Surname).Trim();

        public string Description
        {
            get
            {
                switch (Type)
                {
                    case EmployeeCodingNoticeType.P6:
                    case EmployeeCodingNoticeType.P6B:
                    case EmployeeCodingNoticeType.P9:
                        return "Tax code " + TaxCode + (IsWeek1Month1 ? " (week 1/month 1)" : null) + (EffectiveDate.HasValue ? " from " + EffectiveDate.Value.ToString("dd/MM/yyyy") : null);
                    case EmployeeCodingNoticeType.SL1:
                        return "Start student loan deductions" + (StudentLoanPlan.HasValue ? " (" + StudentLoanPlan.Value.GetDescription() + ")" : null);
                    case EmployeeCodingNoticeType.SL2:
                        return "Stop student loan deductions";
                    case EmployeeCodingNoticeType.PGL1:
                        return "Start postgraduate loan deductions";
                    case EmployeeCodingNoticeType.PGL2:
                        return "Stop postgraduate loan deductions";
                    default:
                        return Type.GetDescription();
                }
            }
        }

        /// <summary>
        /// Finds the notice's employee and whether applying it would change anything.
        /// </summary>
        public void Assess(Entities context)
        {
            var employees = context.Employees.ToList();
            Employee = employees.FirstOrDefault(e => !string.IsNullOrEmpty(NationalInsuranceNumber) && string.Equals(e.NationalInsuranceNumber?.Replace(" ", ""), NationalInsuranceNumber.Replace(" ", ""), StringComparison.OrdinalIgnoreCase))
                ?? employees.FirstOrDefault(e => !string.IsNullOrEmpty(WorksNumber) && e.WorksNumber == WorksNumber && string.Equals(e.Surname, Surname, StringComparison.OrdinalIgnoreCase));
            bool isThisYear = !EffectiveDate.HasValue || EffectiveDate.Value < Constants.StartOfFollowingPayrollCalendar;
            IsActionable = Employee != null && isThisYear && IsChange(Employee);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsActionable)));
        }

        private bool IsChange(Employee employee)
        {
            switch (Type)
            {
                case EmployeeCodingNoticeType.P6:
                case EmployeeCodingNoticeType.P6B:
                case EmployeeCodingNoticeType.P9:
                    return !string.IsNullOrEmpty(TaxCode) && (!string.Equals(employee.TaxCode, TaxCode, StringComparison.OrdinalIgnoreCase) || employee.IsPeriodOneBasis != IsWeek1Month1
                        || (PreviousPay.HasValue && PreviousPay.Value != employee.PreviousEmploymentCumulativePay) || (PreviousTax.HasValue && PreviousTax.Value != employee.PreviousEmploymentCumulativeTax));
                case EmployeeCodingNoticeType.SL1:
                    return StudentLoanPlan.HasValue && employee.StudentLoanPlan != StudentLoanPlan.Value;
                case EmployeeCodingNoticeType.SL2:
                    return employee.StudentLoanPlan != Data.StudentLoanPlan.NotApplicable && employee.StudentLoanStopDate == null;
                case EmployeeCodingNoticeType.PGL1:
                    return employee.PostgraduateLoanPlan == PostgraduateLoanPlan.NotApplicable;
                case EmployeeCodingNoticeType.PGL2:
                    return employee.PostgraduateLoanPlan != PostgraduateLoanPlan.NotApplicable && employee.PostgraduateLoanStopDate == null;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Makes the change the notice asks for to its employee (a notice that is not actionable
        /// is left alone) and records it as applied.
        /// </summary>
        public void Apply(Entities context)
        {
            if (!IsActionable)
            {
                return;
            }

            switch (Type)
            {
                case EmployeeCodingNoticeType.P6:
                case EmployeeCodingNoticeType.P6B:
                case EmployeeCodingNoticeType.P9:
                    Employee.TaxCode = TaxCode;
                    Employee.IsPeriodOneBasis = IsWeek1Month1;
                    if (PreviousPay.HasValue)
                    {
                        Employee.PreviousEmploymentCumulativePay = PreviousPay.Value;
                    }
                    if (PreviousTax.HasValue)
                    {
                        Employee.PreviousEmploymentCumulativeTax = PreviousTax.Value;
                    }
                    break;
                case EmployeeCodingNoticeType.SL1:
                    Employee.StudentLoanPlan = StudentLoanPlan.Value;
                    Employee.StudentLoanStartDate = EffectiveDate ?? IssueDate;
                    Employee.StudentLoanStopDate = null;
                    break;
                case EmployeeCodingNoticeType.SL2:
                    Employee.StudentLoanStopDate = EffectiveDate ?? IssueDate;
                    break;
                case EmployeeCodingNoticeType.PGL1:
                    Employee.PostgraduateLoanPlan = PostgraduateLoanPlan.Default;
                    Employee.PostgraduateLoanStartDate = EffectiveDate ?? IssueDate;
                    Employee.PostgraduateLoanStopDate = null;
                    break;
                case EmployeeCodingNoticeType.PGL2:
                    Employee.PostgraduateLoanStopDate = EffectiveDate ?? IssueDate;
                    break;
            }

            AddAction(context, false);
        }

        /// <summary>
        /// Records the notice as ignored, changing nothing.
        /// </summary>
        public void Ignore(Entities context)
        {
            AddAction(context, true);
        }

        private void AddAction(Entities context, bool isIgnored)
        {
            context.EmployeeCodingNoticeActions.AddObject(new EmployeeCodingNoticeAction
            {
                Type = Type,
                SequenceNumber = SequenceNumber,
                IssueDate = IssueDate,
                ActionDate = DateTimeUtilities.UtcToday,
                IsIgnored = isIgnored,
                EmployeeName = EmployeeName,
                NationalInsuranceNumber = NationalInsuranceNumber,
                Description = Description
            });
        }

        public override string ToString()
        {
            return $"{Type} {SequenceNumber} ({IssueDate:dd/MM/yyyy}) {EmployeeName}: {Description}{(IsActionable ? null : " - not actionable")}";
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
