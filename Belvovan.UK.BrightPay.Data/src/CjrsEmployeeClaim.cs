using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The hours of one payslip's period under flexible furlough: the employee's usual hours and
    /// the hours furloughed. Without both, the period counts as wholly furloughed.
    /// </summary>
    public class CjrsEmployeeClaimPayslipHours : INotifyPropertyChanged
    {
        private decimal? _usualHours;
        private decimal? _furloughedHours;

        public decimal? UsualHours
        {
            get { return _usualHours; }
            set { _usualHours = value; OnPropertyChanged(); }
        }

        public decimal? FurloughedHours
        {
            get { return _furloughedHours; }
            set { _furloughedHours = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The share of the usual hours furloughed, 1 when not entered.
        /// </summary>
        public decimal FurloughedShare => _usualHours > 0m && _furloughedHours.HasValue ? Math.Min(1m, _furloughedHours.Value / _usualHours.Value) : 1m;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// One employee's part of a CJRS claim: the furlough dates and pay method, the payslips of the
    /// claim period with their hours, and the amounts worked out from them.
    /// </summary>
    public class CjrsEmployeeClaim : INotifyPropertyChanged
    {
        private Employee _employee;
        private DateTime _claimStartDate;
        private DateTime _claimEndDate;
        private DateTime? _furloughStartDate;
        private DateTime? _furloughEndDate;
        private CjrsFurloughPayCalculationMethod _furloughPayCalculationMethod;
        private decimal _claimFromPreviousYear;

        public CjrsEmployeeClaim(Employee employee)
        {
            _employee = employee;
        }

        public DateTime? FurloughStartDate
        {
            get { return _furloughStartDate; }
            set { _furloughStartDate = value; OnPropertyChanged(); Calculate(); }
        }

        public DateTime? FurloughEndDate
        {
            get { return _furloughEndDate; }
            set { _furloughEndDate = value; OnPropertyChanged(); Calculate(); }
        }

        public CjrsFurloughPayCalculationMethod FurloughPayCalculationMethod
        {
            get { return _furloughPayCalculationMethod; }
            set { _furloughPayCalculationMethod = value; OnPropertyChanged(); Calculate(); }
        }

        /// <summary>
        /// The claim for the days of the period before the tax year, entered from the earlier
        /// year's records.
        /// </summary>
        public decimal ClaimFromPreviousYear
        {
            get { return _claimFromPreviousYear; }
            set { _claimFromPreviousYear = value; OnPropertyChanged(); OnPropertyChanged(nameof(TotalClaim)); }
        }

        /// <summary>
        /// The payslips whose period overlaps the claim period, with their hours.
        /// </summary>
        public Dictionary<Payslip, CjrsEmployeeClaimPayslipHours> PayslipHours { get; private set; } = new Dictionary<Payslip, CjrsEmployeeClaimPayslipHours>();

        /// <summary>
        /// Those of the payslips whose pay is shared out by days, as their period runs past the
        /// claim or furlough dates.
        /// </summary>
        public List<Payslip> ProRataPayslips { get; private set; } = new List<Payslip>();

        public decimal FurloughPay { get; private set; }

        /// <summary>
        /// The furlough pay that can be claimed: no more than the monthly cap for the furloughed
        /// days, in proportion to the hours furloughed.
        /// </summary>
        public decimal ClaimableFurloughPay { get; private set; }

        /// <summary>
        /// The employer's National Insurance and pension contributions on the furlough pay, which
        /// were claimable before the no-NIC phase only.
        /// </summary>
        public decimal EmployerNic { get; private set; }

        public decimal EmployerPension { get; private set; }

        public decimal TotalClaim => ClaimableFurloughPay + EmployerNic + EmployerPension + ClaimFromPreviousYear;

        /// <summary>
        /// Takes the claim's period, finds the employee's payslips in it (keeping the hours already
        /// entered) and works out the amounts.
        /// </summary>
        public void UpdateAndCalculate(CjrsClaim claim)
        {
            _claimStartDate = claim.PeriodStartDate.Value;
            _claimEndDate = claim.PeriodEndDate.Value;
            var payslipHours = new Dictionary<Payslip, CjrsEmployeeClaimPayslipHours>();
            foreach (Payslip payslip in _employee.Payslips.Where(e => e.Period.EndDate >= _claimStartDate && e.Period.StartDate <= _claimEndDate).OrderBy(e => e.Period.EndDate))
            {
                payslipHours[payslip] = PayslipHours.TryGetValue(payslip, out var hours) ? hours : new CjrsEmployeeClaimPayslipHours();
            }
            PayslipHours = payslipHours;
            Calculate();
        }

        public void Calculate()
        {
            if (_employee == null || _furloughPayCalculationMethod == null)
            {
                return;
            }

            decimal furloughPay = 0m, claimable = 0m, employerNic = 0m, employerPension = 0m;
            var proRataPayslips = new List<Payslip>();
            foreach (var item in PayslipHours)
            {
                Period period = item.Key.Period;
                // The furloughed days of the pay period inside the claim; a period only partly
                // inside them gives its pay by days (e.g. 10 of 30 days: a third).
                DateTime from = Max(period.StartDate, _claimStartDate, _furloughStartDate ?? _claimStartDate);
                DateTime to = Min(period.EndDate, _claimEndDate, _furloughEndDate ?? _claimEndDate);
                if (to < from)
                {
                    continue;
                }

                decimal days = (to - from).Days + 1;
                decimal periodDays = (period.EndDate - period.StartDate).Days + 1;
                if (days < periodDays)
                {
                    proRataPayslips.Add(item.Key);
                }

                decimal pay = (_furloughPayCalculationMethod.GetFurloughPay(item.Key) * days / periodDays).RoundToNearestPenny();
                decimal claim = Math.Min(pay, (Constants.Cjrs.GetCap(from, to) * item.Value.FurloughedShare).RoundToNearestPenny());
                furloughPay += pay;
                claimable += claim;
                if (from < Constants.Cjrs.NoNicPhaseStartDate && item.Key.GrossPay > 0m)
                {
                    decimal share = claim / item.Key.GrossPay;
                    employerNic += (item.Key.EmployerNIContribution * share).RoundToNearestPenny();
                    employerPension += (item.Key.AeQualifyingSchemeDeductions.Sum(e => e.EmployerContributionAmount) * share).RoundToNearestPenny();
                }
            }

            ProRataPayslips = proRataPayslips;
            FurloughPay = furloughPay;
            ClaimableFurloughPay = claimable;
            EmployerNic = employerNic;
            EmployerPension = employerPension;
            OnPropertyChanged(nameof(FurloughPay));
            OnPropertyChanged(nameof(ClaimableFurloughPay));
            OnPropertyChanged(nameof(EmployerNic));
            OnPropertyChanged(nameof(EmployerPension));
            OnPropertyChanged(nameof(TotalClaim));
        }

        /// <summary>
        /// Calculating after this does nothing, as the employee is cleared.
        /// </summary>
        public void Cleanup()
        {
            _employee = null;
            PropertyChanged = null;
        }

        private static DateTime Max(params DateTime[] dates) => dates.Max();

        private static DateTime Min(params DateTime[] dates) => dates.Min();

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
