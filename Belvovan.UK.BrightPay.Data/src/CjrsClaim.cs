using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A coronavirus job retention scheme (CJRS) claim for a period: the defaults given to each
    /// employee's part (Employee.CjrsEmployeeClaim), the employees paid in the period and the
    /// claim's totals.
    /// </summary>
    public class CjrsClaim : INotifyPropertyChanged
    {
        private DateTime? _periodStartDate;
        private DateTime? _periodEndDate;
        private DateTime? _defaultFurloughStartDate;
        private DateTime? _defaultFurloughEndDate;
        private CjrsFurloughPayCalculationMethod _defaultFurloughPayCalculationMethod;
        private decimal _employmentAllowance;

        public CjrsClaim(Entities context)
        {
        }

        public DateTime? PeriodStartDate
        {
            get { return _periodStartDate; }
            set { _periodStartDate = value; OnPropertyChanged(); }
        }

        public DateTime? PeriodEndDate
        {
            get { return _periodEndDate; }
            set { _periodEndDate = value; OnPropertyChanged(); }
        }

        public DateTime? DefaultFurloughStartDate
        {
            get { return _defaultFurloughStartDate; }
            set { _defaultFurloughStartDate = value; OnPropertyChanged(); }
        }

        public DateTime? DefaultFurloughEndDate
        {
            get { return _defaultFurloughEndDate; }
            set { _defaultFurloughEndDate = value; OnPropertyChanged(); }
        }

        public CjrsFurloughPayCalculationMethod DefaultFurloughPayCalculationMethod
        {
            get { return _defaultFurloughPayCalculationMethod; }
            set { _defaultFurloughPayCalculationMethod = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The employment allowance of the claim period, which reduces the employer's National
        /// Insurance claimed.
        /// </summary>
        public decimal EmploymentAllowance
        {
            get { return _employmentAllowance; }
            set { _employmentAllowance = value; OnPropertyChanged(); }
        }

        public int NumberOfEmployees { get; private set; }

        public decimal TotalFurloughPay { get; private set; }

        public decimal TotalClaimableFurloughPay { get; private set; }

        public decimal TotalEmployerNic { get; private set; }

        public decimal TotalEmployerPension { get; private set; }

        public decimal TotalClaimFromPreviousYear { get; private set; }

        public decimal TotalClaim { get; private set; }

        /// <summary>
        /// The pay methods offered before any is added by hand: each addition type, and all of the
        /// gross or basic pay; the default is the first addition named for furlough, else all of
        /// the gross pay.
        /// </summary>
        public void PopulateDefaultCjrsFurloughPayCalculationMethods(Entities context, ICollection<CjrsFurloughPayCalculationMethod> methods)
        {
            foreach (AdditionType additionType in context.AdditionTypes.ToList().OrderBy(e => e.Name))
            {
                methods.Add(new CjrsFurloughPayAdditionCalculationMethod(additionType.Name));
            }
            var gross = new CjrsFurloughPayGrossCalculationMethod(100m);
            methods.Add(gross);
            methods.Add(new CjrsFurloughPayBasicCalculationMethod(100m));
            DefaultFurloughPayCalculationMethod = methods.FirstOrDefault(e => e is CjrsFurloughPayAdditionCalculationMethod && e.Description.IndexOf("furlough", StringComparison.OrdinalIgnoreCase) >= 0) ?? gross;
        }

        /// <summary>
        /// Whether the claim period starts and ends in the same calendar month.
        /// </summary>
        public bool IsPeriodInCalendarMonth()
        {
            return PeriodStartDate.HasValue && PeriodEndDate.HasValue && PeriodStartDate.Value.Year == PeriodEndDate.Value.Year && PeriodStartDate.Value.Month == PeriodEndDate.Value.Month;
        }

        /// <summary>
        /// Lists the employees with earnings in a payslip overlapping the claim period, each given
        /// its part of the claim with the defaults (a part made before keeps its entries).
        /// </summary>
        public void RefreshEmployees(Entities context, IList<Selectable<Employee>> employees)
        {
            DateTime start = PeriodStartDate.Value, end = PeriodEndDate.Value;
            employees.Clear();
            foreach (Employee employee in context.Payslips.Where(e => e.Period.EndDate >= start && e.Period.StartDate <= end && e.GrossPay != 0m).Select(e => e.Employee).Distinct().ToList())
            {
                if (employee.CjrsEmployeeClaim == null)
                {
                    employee.CjrsEmployeeClaim = new CjrsEmployeeClaim(employee)
                    {
                        FurloughStartDate = DefaultFurloughStartDate,
                        FurloughEndDate = DefaultFurloughEndDate,
                        FurloughPayCalculationMethod = DefaultFurloughPayCalculationMethod
                    };
                }
                employees.Add(new Selectable<Employee>(employee, true));
            }
        }

        public void CalculateTotals(IEnumerable<Employee> employees)
        {
            List<CjrsEmployeeClaim> claims = (employees ?? Enumerable.Empty<Employee>()).Select(e => e.CjrsEmployeeClaim).Where(e => e != null).ToList();
            NumberOfEmployees = claims.Count;
            TotalFurloughPay = claims.Sum(e => e.FurloughPay);
            TotalClaimableFurloughPay = claims.Sum(e => e.ClaimableFurloughPay);
            TotalEmployerNic = Math.Max(0m, claims.Sum(e => e.EmployerNic) - EmploymentAllowance);
            TotalEmployerPension = claims.Sum(e => e.EmployerPension);
            TotalClaimFromPreviousYear = claims.Sum(e => e.ClaimFromPreviousYear);
            TotalClaim = TotalClaimableFurloughPay + TotalEmployerNic + TotalEmployerPension + TotalClaimFromPreviousYear;
            foreach (string name in new[] { nameof(NumberOfEmployees), nameof(TotalFurloughPay), nameof(TotalClaimableFurloughPay), nameof(TotalEmployerNic), nameof(TotalEmployerPension), nameof(TotalClaimFromPreviousYear), nameof(TotalClaim) })
            {
                OnPropertyChanged(name);
            }
        }

        /// <summary>
        /// Gives the other employees' parts the value of one of this employee's (e.g.
        /// "FurloughStartDate"), which recalculates them.
        /// </summary>
        public void CopyValue(Employee fromEmployee, IEnumerable<Employee> toEmployees, string propertyName)
        {
            var property = typeof(CjrsEmployeeClaim).GetProperty(propertyName);
            if (property == null || !property.CanWrite || fromEmployee.CjrsEmployeeClaim == null)
            {
                return;
            }
            object value = property.GetValue(fromEmployee.CjrsEmployeeClaim);
            foreach (Employee employee in toEmployees.Where(e => e?.CjrsEmployeeClaim != null))
            {
                property.SetValue(employee.CjrsEmployeeClaim, value);
            }
        }

        /// <summary>
        /// Drops the employees' parts of the claim.
        /// </summary>
        public void Cleanup(IEnumerable<Employee> employees)
        {
            foreach (Employee employee in employees)
            {
                employee.CjrsEmployeeClaim?.Cleanup();
                employee.CjrsEmployeeClaim = null;
            }
            PropertyChanged = null;
        }

        /// <summary>
        /// The claim as CSV, one line an employee with the figures of the claim's report.
        /// </summary>
        public string GetCsv(Entities context, IEnumerable<Employee> employees)
        {
            var sb = new StringBuilder();
            sb.AppendLine("Employee,NI number,Payroll reference,Furlough start date,Furlough end date,Furlough pay,Claimable furlough pay,Employer NICs,Employer pension,Claim from previous year,Total claim");
            foreach (Employee employee in employees)
            {
                CjrsEmployeeClaim claim = employee.CjrsEmployeeClaim;
                sb.AppendLine(string.Join(",", new[]
                {
                    Quote(employee.FullName), employee.NationalInsuranceNumber, Quote(employee.WorksNumber),
                    claim.FurloughStartDate?.ToString("dd/MM/yyyy"), claim.FurloughEndDate?.ToString("dd/MM/yyyy"),
                    claim.FurloughPay.ToString("0.00"), claim.ClaimableFurloughPay.ToString("0.00"), claim.EmployerNic.ToString("0.00"),
                    claim.EmployerPension.ToString("0.00"), claim.ClaimFromPreviousYear.ToString("0.00"), claim.TotalClaim.ToString("0.00")
                }));
            }
            return sb.ToString();
        }

        private static string Quote(string value)
        {
            return value == null ? null : "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
