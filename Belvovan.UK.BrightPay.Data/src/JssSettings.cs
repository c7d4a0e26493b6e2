/*
 * Builds and edits the Job Support Scheme figures for one payslip, then writes them back onto it
 * as additions. The constructor derives wages and hours from the payslip, then restores saved
 * state from the payslip's JssTopUp addition attributes, or falls back to defaults when there is
 * no addition or it cannot be read. Each input setter raises change events and calls Calculate,
 * which rederives the top-up, grant, amount forgone and non-JSS wages. The shared
 * _isCalculationDisabled flag lets a setter or the constructor make several assignments with only
 * one Calculate at the end. Apply writes the results back and recalculates the payslip;
 * GetAdditionalInformation turns the stored attributes into explanatory text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Belvovan.BrightPay.Cloud.Data.Annotations;
using Belvovan.UK.Workings;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Object used for applying JSS calculations and storing all information to be exported, along with validating input.
    /// </summary>
    public class JssSettings : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// The additional top-up is a separate addition found by either of these descriptions, in
        /// both the constructor and Apply. Changing either text stops existing additions from being
        /// matched.
        /// </summary>
        internal const string AdditionalEmployerTopUpAdditionDescription = "Job Support Scheme - Additional Discretionary Employer Top-Up";
        internal const string AdditionalEmployerTopUpAdditionDescriptionOnPayslip = "Job Support Scheme - Additional Top-Up";
        
        private Payslip _payslip;

        /// <summary>
        /// Raises no change events and does not call Calculate. The constructor must set it first,
        /// because MinDate, MaxDate and IsPartPeriod all dereference it.
        /// </summary>
        public Payslip Payslip
        {
            get => _payslip;
            set
            {
                _payslip = value;

                // Payslip wages are the payslip's liable total. These derived values are taken
                // once, here, and are not refreshed when the payslip's payments change later.
                WagesOnPayslip = _payslip.SumOfLiablePayments;
                // A period, daily or piece payment with PAYE or NI deducted marks the employee as
                // not hourly paid, even if hourly payments also exist, and hours stay zero.
                if (_payslip.PeriodPayments.Any(e => e.IsPayeDeducted || e.IsNationalInsuranceDeducted)
                        || _payslip.DailyPayments.Any(e => e.IsPayeDeducted || e.IsNationalInsuranceDeducted)
                        || _payslip.PiecePayments.Any(e => e.IsPayeDeducted || e.IsNationalInsuranceDeducted))
                {
                    IsHourlyPaid = false;
                    HoursOnPayslip = 0;
                }
                else
                {
                    // Only hourly payments with PAYE or NI deducted count. For example, two such
                    // payments of 10 and 7.5 hours give IsHourlyPaid true and HoursOnPayslip 17.5.
                    var hourlyPayments = _payslip.HourlyPayments.Where(e => e.IsPayeDeducted || e.IsNationalInsuranceDeducted).ToList();
                    if (!hourlyPayments.Any())
                    {
                        IsHourlyPaid = false;
                        HoursOnPayslip = 0;
                    }
                    else
                    {
                        IsHourlyPaid = true;
                        HoursOnPayslip = hourlyPayments.Sum(e => e.Hours);
                    }
                }
            }
        }

        public decimal WagesOnPayslip { get; private set; }
        
        public bool IsHourlyPaid { get; private set; }

        public decimal HoursOnPayslip { get; private set; }

        /// <summary>
        /// MinDate is the later of the period start and the scheme start, and MaxDate is the
        /// earlier of the period end and the scheme end. These bound the dates the constructor
        /// accepts and the defaults it uses.
        /// </summary>
        private DateTime MinDate => DateTimeUtilities.Max(Payslip.Period.StartDate, Constants.Jss.SchemeStartDate);

        private DateTime MaxDate => DateTimeUtilities.Min(Payslip.Period.EndDate, Constants.Jss.SchemeEndDate);

        private bool? _isEligible;

        /// <summary>
        /// Null until assigned; only the constructor sets it to true, when it finds a JssTopUp
        /// addition. Apply treats any value other than true as a request to remove that addition.
        /// </summary>
        public bool? IsEligible
        {
            get => _isEligible;
            set
            {
                if (value == _isEligible) return;
                OnPropertyChanging();
                _isEligible = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts as Open. Because of the equality check, assigning Open while it is already Open
        /// skips the reset block below, so the constructor sets dates and reduced values explicitly
        /// afterwards.
        /// </summary>
        private JssCalculationMethod _calculationMethod = JssCalculationMethod.Open;

        public JssCalculationMethod CalculationMethod
        {
            get => _calculationMethod;
            set
            {
                if (value == _calculationMethod) return;
                OnPropertyChanging();
                _calculationMethod = value;
                OnPropertyChanged();

                // Suppresses Calculate so the resets below don't each trigger it. The flag is set
                // back to false unconditionally, so when this runs inside the constructor, later
                // assignments there also calculate.
                _isCalculationDisabled = true;

                if (_calculationMethod == JssCalculationMethod.Open)
                {
                    // For a full period, Open assumes all payslip wages and hours are the reduced
                    // (worked) figures. For a part period they start at zero, ready for entry.
                    ReducedWage = IsPartPeriod ? 0 : WagesOnPayslip;
                    ReducedHours = IsPartPeriod ? 0 : HoursOnPayslip;
                }
                else if (_calculationMethod == JssCalculationMethod.Closed)
                {
                    // Closed has no reduced wage or hours, and usual hours are cleared. Usual wage
                    // is kept, because it drives the Closed grant.
                    ReducedWage = 0;
                    ReducedHours = 0;
                    UsualHours = 0;
                }
                else if (_calculationMethod == JssCalculationMethod.Manual)
                {
                    // Manual spans the whole allowed range and clears every figure. Calculate has
                    // no Manual branch, so whatever is entered afterwards stays as entered.
                    FromDate = MinDate;
                    ToDate = MaxDate;
                    ReducedWage = 0;
                    ReducedHours = 0;
                    UsualWage = 0;
                    UsualHours = 0;
                    EmployerTopUp = 0;
                    GovernmentGrant = 0;
                    AmountForgone = 0;
                    NonJssWages = 0;
                }
                
                _isCalculationDisabled = false;
                Calculate();
            }
        }

        private DateTime _fromDate;

        public DateTime FromDate
        {
            get => _fromDate;
            set
            {
                if (value == _fromDate) return;
                OnPropertyChanging();
                _fromDate = value;
                OnPropertyChanged();

                // When the dates now cover the whole period under Open, the reduced wage goes back
                // to the payslip wages. Hours are reset only for hourly-paid employees.
                _isCalculationDisabled = true;

                if (!IsPartPeriod && CalculationMethod == JssCalculationMethod.Open)
                {
                    ReducedWage = WagesOnPayslip;
                    if (IsHourlyPaid) ReducedHours = HoursOnPayslip;
                }
                
                _isCalculationDisabled = false;
                Calculate();

                // IsPartPeriod is computed from the dates, so its change events are raised here by
                // hand.
                OnPropertyChanging(nameof(IsPartPeriod));
                OnPropertyChanged(nameof(IsPartPeriod));
            }
        }

        private DateTime _toDate;

        public DateTime ToDate
        {
            get => _toDate;
            set
            {
                if (value == _toDate) return;
                OnPropertyChanging();
                _toDate = value;
                OnPropertyChanged();

                _isCalculationDisabled = true;

                // Same full-period reset as in FromDate; either date change can turn a part period
                // back into a full one.
                if (!IsPartPeriod && CalculationMethod == JssCalculationMethod.Open)
                {
                    ReducedWage = WagesOnPayslip;
                    if (IsHourlyPaid) ReducedHours = HoursOnPayslip;
                }
                
                _isCalculationDisabled = false;
                Calculate();

                OnPropertyChanging(nameof(IsPartPeriod));
                OnPropertyChanged(nameof(IsPartPeriod));
            }
        }

        /// <summary>
        /// Compares with the payslip period, not with MinDate or MaxDate. If the scheme starts
        /// after the period start, the default FromDate of MinDate already makes this true.
        /// </summary>
        public bool IsPartPeriod => FromDate > Payslip.Period.StartDate || ToDate < Payslip.Period.EndDate;

        private decimal _reducedWage;

        public decimal ReducedWage
        {
            get => _reducedWage;
            set
            {
                if (value == _reducedWage) return;
                OnPropertyChanging();
                _reducedWage = value;
                OnPropertyChanged();
                // This and the other three input setters recalculate. Calculate assigns only
                // output properties, which never call it back.
                Calculate();
            }
        }

        private decimal _reducedHours;

        public decimal ReducedHours
        {
            get => _reducedHours;
            set
            {
                if (value == _reducedHours) return;
                OnPropertyChanging();
                _reducedHours = value;
                OnPropertyChanged();
                Calculate();
            }
        }

        private decimal _usualWage;

        public decimal UsualWage
        {
            get => _usualWage;
            set
            {
                if (value == _usualWage) return;
                OnPropertyChanging();
                _usualWage = value;
                OnPropertyChanged();
                Calculate();
            }
        }

        private decimal _usualHours;

        public decimal UsualHours
        {
            get => _usualHours;
            set
            {
                if (value == _usualHours) return;
                OnPropertyChanging();
                _usualHours = value;
                OnPropertyChanged();
                Calculate();
            }
        }

        /// <summary>
        /// Null when an Open case has no reduction, and true or false otherwise. Manual leaves it
        /// at its previous value.
        /// </summary>
        private bool? _qualifiesForTopUp;

        public bool? QualifiesForTopUp
        {
            get => _qualifiesForTopUp;
            set
            {
                if (value == _qualifiesForTopUp) return;
                OnPropertyChanging();
                _qualifiesForTopUp = value;
                OnPropertyChanged();
            }
        }

        private decimal _employerTopUp;

        /// <summary>
        /// An output of Calculate under Open and Closed, so a direct assignment is overwritten by
        /// the next recalculation. Under Manual it holds the entered value. The same applies to
        /// GovernmentGrant, AmountForgone and NonJssWages.
        /// </summary>
        public decimal EmployerTopUp
        {
            get => _employerTopUp;
            set
            {
                if (value == _employerTopUp) return;
                OnPropertyChanging();
                _employerTopUp = value;
                OnPropertyChanged();
            }
        }

        private decimal _additionalEmployerTopUp;

        /// <summary>
        /// Not touched by Calculate. Apply writes it as its own addition, apart from the JssTopUp
        /// amount.
        /// </summary>
        public decimal AdditionalEmployerTopUp
        {
            get => _additionalEmployerTopUp;
            set
            {
                if (value == _additionalEmployerTopUp) return;
                OnPropertyChanging();
                _additionalEmployerTopUp = value;
                OnPropertyChanged();
            }
        }

        private decimal _governmentGrant;

        public decimal GovernmentGrant
        {
            get => _governmentGrant;
            set
            {
                if (value == _governmentGrant) return;
                OnPropertyChanging();
                _governmentGrant = value;
                OnPropertyChanged();
            }
        }

        private decimal _amountForgone;

        public decimal AmountForgone
        {
            get => _amountForgone;
            set
            {
                if (value == _amountForgone) return;
                OnPropertyChanging();
                _amountForgone = value;
                OnPropertyChanged();
            }
        }

        private decimal _nonJssWages;

        public decimal NonJssWages
        {
            get => _nonJssWages;
            set
            {
                if (value == _nonJssWages) return;
                OnPropertyChanging();
                _nonJssWages = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// When false, Apply also stores the requested reduced wage and hours, which the
        /// constructor reads back to restore user-entered values.
        /// </summary>
        private readonly bool _isAutoCalculation;

        /// <summary>
        /// While true, Calculate returns at once. Calculate also sets it around its own body, so
        /// its output assignments cannot re-enter it.
        /// </summary>
        private bool _isCalculationDisabled;

        public JssSettings(Payslip payslip, bool isAutoCalculation)
        {
            Payslip = payslip;
            _isAutoCalculation = isAutoCalculation;
            // Keeps every assignment below from recalculating until the single call at the end.
            _isCalculationDisabled = true;
            
            // The attributes on the first JssTopUp addition are the saved state that Apply writes.
            var addition = Payslip.Additions.FirstOrDefault(e => e.CalculationMethod == AdditionCalculationMethod.JssTopUp);
            if (addition != null)
            {
                // If a required attribute is missing or fails its cast, the catch rebuilds the
                // no-addition defaults. IsEligible stays true, and values assigned before the
                // failure that the catch does not reset are kept.
                try
                {
                    IsEligible = true;
                    // Apply stores the method as an int, hence the cast through int.
                    CalculationMethod = (JssCalculationMethod)(int)addition.GetAttribute("Jss_CalculationMethod");
                    if (CalculationMethod != JssCalculationMethod.Manual)
                    {
                        FromDate = (DateTime)addition.GetAttribute("Jss_FromDate");
                        // A saved date outside MinDate..MaxDate falls back to the range bound.
                        // FromDate is checked before ToDate is read.
                        if (FromDate < MinDate || FromDate > MaxDate) FromDate = MinDate;
                        ToDate = (DateTime)addition.GetAttribute("Jss_ToDate");
                        if (ToDate < MinDate || ToDate > MaxDate) ToDate = MaxDate;

                        if (CalculationMethod == JssCalculationMethod.Open && IsPartPeriod)
                        {
                            // The requested reduced wage is restored only for part periods, capped
                            // at payslip wages. For example, wages 1,000 and requested 1,200 give
                            // 1,000. A missing attribute is ignored.
                            try { ReducedWage = Math.Min(WagesOnPayslip, (decimal)addition.GetAttribute("Jss_RequestedReducedWage")); }
                            catch { /*ignored*/ }
                        }

                        if (CalculationMethod == JssCalculationMethod.Open)
                        {
                            // Hours are restored for part periods or non-hourly staff. Hourly
                            // staff are capped at payslip hours, and a full-period hourly case
                            // keeps HoursOnPayslip from the date setters.
                            if (IsPartPeriod || !IsHourlyPaid)
                            {
                                try
                                {
                                    ReducedHours = IsHourlyPaid
                                            ? Math.Min(HoursOnPayslip, (decimal)addition.GetAttribute("Jss_RequestedReducedHours"))
                                            : (decimal)addition.GetAttribute("Jss_RequestedReducedHours");
                                }
                                catch { /*ignored*/ }
                            }
                        }

                        // Required for Open and Closed; a missing value throws into the catch.
                        UsualWage = (decimal)addition.GetAttribute("Jss_UsualWage");
                        UsualHours = (decimal)addition.GetAttribute("Jss_UsualHours");
                    }
                    // Reached by Manual too, so entered top-up, grant and amount forgone are
                    // restored. NonJssWages below is optional.
                    EmployerTopUp = (decimal)addition.GetAttribute("Jss_EmployerTopUp");
                    GovernmentGrant = (decimal)addition.GetAttribute("Jss_GovernmentGrant");
                    AmountForgone = (decimal)addition.GetAttribute("Jss_AmountForgone");
                    try { NonJssWages = (decimal)addition.GetAttribute("Jss_NonJssWages"); }
                    catch { /*ignored*/ }

                    // Zero when no separate additional top-up addition exists.
                    AdditionalEmployerTopUp = Payslip.Additions.FirstOrDefault(e => e.Description == AdditionalEmployerTopUpAdditionDescription
                        || e.DescriptionOnPayslip == AdditionalEmployerTopUpAdditionDescriptionOnPayslip)?.Amount ?? 0;
                }
                catch
                {
                    // Open when the payslip has any wages, otherwise Closed.
                    CalculationMethod = WagesOnPayslip > 0 ? JssCalculationMethod.Open : JssCalculationMethod.Closed;
                    FromDate = MinDate;
                    ToDate = MaxDate;
                    ReducedWage = IsPartPeriod ? 0 : WagesOnPayslip;
                    ReducedHours = IsPartPeriod ? 0 : HoursOnPayslip;
                    UsualWage = 0;
                    UsualHours = 0;
                    AdditionalEmployerTopUp = 0;
                }
            }
            else
            {
                CalculationMethod = WagesOnPayslip > 0 ? JssCalculationMethod.Open : JssCalculationMethod.Closed;
                FromDate = MinDate;
                ToDate = MaxDate;
                ReducedWage = IsPartPeriod ? 0 : WagesOnPayslip;
                ReducedHours = IsPartPeriod ? 0 : HoursOnPayslip;
                UsualWage = 0;
                UsualHours = 0;
                AdditionalEmployerTopUp = 0;
            }
            
            _isCalculationDisabled = false;
            // One recalculation over all restored or default inputs.
            Calculate();
        }

        /// <summary>
        /// Only Open and Closed are derived here. Manual values are left untouched.
        /// </summary>
        private void Calculate()
        {
            if (_isCalculationDisabled) return;

            _isCalculationDisabled = true;
            
            if (CalculationMethod == JssCalculationMethod.Open)
            {
                // No reduction in either wage or hours means no support: the qualifying flag is
                // null and both amounts are zero.
                if (UsualWage <= ReducedWage || UsualHours <= ReducedHours)
                {
                    QualifiesForTopUp = null;
                    EmployerTopUp = 0;
                    GovernmentGrant = 0;
                }
                else
                {
                    // The ratio of reduced hours to usual hours. For example, 10 of 40 usual hours
                    // gives 0.25 and qualifies, while 6 of 40 gives 0.15 and does not.
                    var hoursReductionPercentage = UsualHours == 0 ? 0 : ReducedHours / UsualHours;
                    QualifiesForTopUp = hoursReductionPercentage >= 0.2M;
                    if (QualifiesForTopUp == true)
                    {
                        var wageDifference = UsualWage - ReducedWage;
                        // Uses the cap returned for the chosen dates, scaled by the share of hours
                        // not worked: 0.75 for the 10-of-40 case.
                        var qualifyingDifference = Constants.Jss.GetCap(FromDate, ToDate) * (1 - hoursReductionPercentage);
                        // Each amount uses the smaller of the wage difference and the capped
                        // figure. For usual wage 800, reduced 200 and a capped figure above 600,
                        // the top-up is 600 × 0.05 = 30.00 and the grant 600 × 0.6167 = 370.02.
                        EmployerTopUp = Math.Min(wageDifference * 0.05M, qualifyingDifference * 0.05M).RoundToNearestPenny();
                        GovernmentGrant = Math.Min(wageDifference * 0.6167M, qualifyingDifference * 0.6167M).RoundToNearestPenny();
                    }
                    else
                    {
                        EmployerTopUp = 0;
                        GovernmentGrant = 0;
                    }
                }

                // The rest of the usual wage not covered, floored at zero. Continuing the example:
                // 800 − 200 − 30 − 370.02 = 199.98.
                AmountForgone = Math.Max(0, UsualWage - ReducedWage - EmployerTopUp - GovernmentGrant);
                NonJssWages = WagesOnPayslip - ReducedWage;
            }
            else if (CalculationMethod == JssCalculationMethod.Closed)
            {
                // Closed qualifies only for part periods or payslips with no liable wages.
                QualifiesForTopUp = IsPartPeriod || WagesOnPayslip == 0;
                if (QualifiesForTopUp == true)
                {
                    EmployerTopUp = 0;
                    var cap = Constants.Jss.GetCap(FromDate, ToDate);
                    // Rounds the usual-wage figure before taking the minimum. For example, usual
                    // wage 900 gives 600.03 unless the cap × 0.6667 is smaller. The employer
                    // top-up is always zero here.
                    GovernmentGrant = Math.Min((UsualWage * 0.6667M).RoundToNearestPenny(), cap * 0.6667M).RoundToNearestPenny();
                }
                else
                {
                    EmployerTopUp = 0;
                    GovernmentGrant = 0;
                }

                AmountForgone = Math.Max(0, UsualWage - EmployerTopUp - GovernmentGrant);
                // Under Closed all payslip wages count as non-JSS wages.
                NonJssWages = WagesOnPayslip;
            }

            _isCalculationDisabled = false;
        }

        /// <summary>
        /// Applies specified JSS calculations by creating an <see cref="Addition"/> (if required), or deleting the <see cref="Addition"/> (if no longer required).
        /// Recalculates the associated <see cref="Payslip"/>.
        /// </summary>
        public void Apply()
        {
            // Removes only the JssTopUp addition; the additional top-up addition is left alone.
            // The method returns before touching the payslip's calculation flag.
            if (IsEligible != true)
            {
                var addition = Payslip.Additions.FirstOrDefault(e => e.CalculationMethod == AdditionCalculationMethod.JssTopUp);
                if (addition != null) Payslip.Context.DeleteObject(addition);
                return;
            }

            // Suspends payslip recalculation while additions change. It restores the flag and
            // recalculates once at the end only if the caller had not already disabled it.
            var isCalculationDisabled = Payslip.IsCalculationDisabled;
            if (!isCalculationDisabled) Payslip.IsCalculationDisabled = true;

            // AmountForgone counts too. For example, a Closed case with usual wage 500 that does
            // not qualify still gets an addition with a zero amount, so its attributes can explain
            // why.
            if (EmployerTopUp + GovernmentGrant + AmountForgone > 0)
            {
                var addition = Payslip.Additions.FirstOrDefault(e => e.CalculationMethod == AdditionCalculationMethod.JssTopUp)
                        ?? new Addition(Payslip) { CalculationMethod = AdditionCalculationMethod.JssTopUp, RepetitionMethod = RepetitionMethod.ThisPeriodOnly };
                // The payment is top-up plus grant; the amount forgone is only recorded as an
                // attribute.
                addition.Amount = EmployerTopUp + GovernmentGrant;
                // Manual gets no suffix.
                addition.Description = "Job Support Scheme" + (CalculationMethod == JssCalculationMethod.Open ? " (Open)" : CalculationMethod == JssCalculationMethod.Closed ? " (Closed)" : "");
                addition.DescriptionOnPayslip = "Job Support Scheme";
                addition.IsPayeDeducted = true;
                addition.IsNationalInsuranceDeducted = true;
                addition.IsEmployeePensionDeducted = true;
                addition.IsEmployerPensionDeducted = true;
                // These keys are what the constructor and GetAdditionalInformation read back, so
                // names and value types must stay in step with them.
                addition.SetAttributes(new Dictionary<string, object>
                {
                    ["Jss_CalculationMethod"] = (int)CalculationMethod,
                    ["Jss_FromDate"] = FromDate,
                    ["Jss_ToDate"] = ToDate,
                    ["Jss_ReducedWage"] = ReducedWage,
                    ["Jss_ReducedHours"] = ReducedHours,
                    ["Jss_UsualWage"] = UsualWage,
                    ["Jss_UsualHours"] = UsualHours,
                    ["Jss_EmployerTopUp"] = EmployerTopUp,
                    ["Jss_GovernmentGrant"] = GovernmentGrant,
                    ["Jss_AmountForgone"] = AmountForgone,
                    ["Jss_NonJssWages"] = NonJssWages
                });
                if (!_isAutoCalculation)
                {
                    addition.SetAttribute("Jss_RequestedReducedWage", ReducedWage);
                    addition.SetAttribute("Jss_RequestedReducedHours", ReducedHours);
                }
                // Presumably refreshes the addition's explanatory text from the attributes just
                // set.
                addition.UpdateAdditionalInformation();
            }
            else // Should no longer be present, but ensure is set to zero
            {
                // An existing addition is kept with a zero amount and current attributes rather
                // than deleted.
                var addition = Payslip.Additions.FirstOrDefault(e => e.CalculationMethod == AdditionCalculationMethod.JssTopUp);
                if (addition != null)
                {
                    addition.Amount = 0;
                    addition.SetAttributes(new Dictionary<string, object>
                    {
                        ["Jss_CalculationMethod"] = (int)CalculationMethod,
                        ["Jss_FromDate"] = FromDate,
                        ["Jss_ToDate"] = ToDate,
                        ["Jss_ReducedWage"] = ReducedWage,
                        ["Jss_ReducedHours"] = ReducedHours,
                        ["Jss_UsualWage"] = UsualWage,
                        ["Jss_UsualHours"] = UsualHours,
                        ["Jss_EmployerTopUp"] = EmployerTopUp,
                        ["Jss_GovernmentGrant"] = GovernmentGrant,
                        ["Jss_AmountForgone"] = AmountForgone,
                        ["Jss_NonJssWages"] = NonJssWages
                    });
                    addition.UpdateAdditionalInformation();
                }
            }
            
            // Creates or updates the separate additional top-up addition, and deletes it when the
            // amount is zero or less.
            if (AdditionalEmployerTopUp > 0)
            {
                var addition = Payslip.Additions.FirstOrDefault(e => e.Description == AdditionalEmployerTopUpAdditionDescription
                        || e.DescriptionOnPayslip == AdditionalEmployerTopUpAdditionDescriptionOnPayslip)
                    ?? new Addition(Payslip) { Description = AdditionalEmployerTopUpAdditionDescription, DescriptionOnPayslip = AdditionalEmployerTopUpAdditionDescriptionOnPayslip, RepetitionMethod = RepetitionMethod.ThisPeriodOnly };
                addition.Amount = AdditionalEmployerTopUp;
                addition.IsPayeDeducted = true;
                addition.IsNationalInsuranceDeducted = true;
                addition.IsEmployeePensionDeducted = true;
                addition.IsEmployerPensionDeducted = true;
            }
            else
            {
                var addition = Payslip.Additions.FirstOrDefault(e => e.Description == AdditionalEmployerTopUpAdditionDescription
                        || e.DescriptionOnPayslip == AdditionalEmployerTopUpAdditionDescriptionOnPayslip);
                if (addition != null) Payslip.Context.DeleteObject(addition);
            }

            if (!isCalculationDisabled)
            {
                Payslip.IsCalculationDisabled = false;
                Payslip.Calculate();
            }
        }

        /// <summary>
        /// Returns <c>true</c> if, for the <see cref="CalculationMethod"/> being used, the combination of usual wages/hours and reduced wages/hours are valid.
        /// </summary>
        public bool IsWagesAndHoursValid()
        {
            // Only Open is constrained, and both comparisons are strict: reduced hours equal to
            // usual hours are invalid. Calculate uses the same boundary, treating equality as no
            // reduction.
            return CalculationMethod != JssCalculationMethod.Open || ReducedWage < UsualWage && ReducedHours < UsualHours;
        }

        /// <summary>
        /// Returns a textual description of how the specified <see cref="Addition"/> has a <see cref="AdditionCalculationMethod"/> of <see cref="AdditionCalculationMethod.JssTopUp"/>, including how the amount was calculated.
        /// </summary>
        public static string GetAdditionalInformation(Addition addition)
        {
            // Reads only stored attributes, so it needs no JssSettings instance. Any missing
            // attribute or failed cast returns null.
            try
            {
                var calculationMethod = (JssCalculationMethod)(int)addition.GetAttribute("Jss_CalculationMethod");
                if (calculationMethod == JssCalculationMethod.Open)
                {
                    var reducedWage = (decimal)addition.GetAttribute("Jss_ReducedWage");
                    var reducedHours = (decimal)addition.GetAttribute("Jss_ReducedHours");
                    var usualWage = (decimal)addition.GetAttribute("Jss_UsualWage");
                    var usualHours = (decimal)addition.GetAttribute("Jss_UsualHours");
                    
                    // A zero amount is explained by checking the same conditions, in the same
                    // order, as Calculate's Open branch.
                    if (addition.Amount == 0)
                    {
                        if (reducedWage >= usualWage) return $"{addition.Payslip.Employee.FullName} does not qualify for JSS in this {addition.Payslip.Period.Type.Name.ToLower()} due to not having reduced wages.";
                        if (reducedHours >= usualHours) return $"{addition.Payslip.Employee.FullName} does not qualify for JSS in this {addition.Payslip.Period.Type.Name.ToLower()} due to not having reduced hours.";
                        // The percentage shown is the same 0.2 threshold Calculate applies to the
                        // hours ratio.
                        return $"{addition.Payslip.Employee.FullName} does not qualify for JSS in this {addition.Payslip.Period.Type.Name.ToLower()} due to reduced hours ({reducedHours:#,0.####}) being less than {0.2M:P0} of usual hours ({usualHours:#,0.####}).";
                    }
                    return $"Includes employer top-up of £{(decimal)addition.GetAttribute("Jss_EmployerTopUp"):N02} plus government grant of £{(decimal)addition.GetAttribute("Jss_GovernmentGrant"):N02}, based on reduced wages of £{reducedWage:N02} (where usual wages would be £{usualWage:N02}).";
                }

                if (calculationMethod == JssCalculationMethod.Closed)
                {
                    var usualWage = (decimal)addition.GetAttribute("Jss_UsualWage");
                    // A zero usual wage is reported before a zero amount, so it takes precedence.
                    if (usualWage == 0) return $"{addition.Payslip.Employee.FullName} does not qualify for JSS government grant due to usual wages in JSS period being zero.";
                    if (addition.Amount == 0) return $"{addition.Payslip.Employee.FullName} does not qualify for JSS government grant due to receiving wages.";
                    return $"Includes government grant of £{(decimal)addition.GetAttribute("Jss_GovernmentGrant"):N02}, due to employer being legally required to close for period where usual wages would be £{usualWage:N02}.";
                }

                if (calculationMethod == JssCalculationMethod.Manual) return $"Includes employer top-up of £{(decimal)addition.GetAttribute("Jss_EmployerTopUp"):N02} plus government grant of £{(decimal)addition.GetAttribute("Jss_GovernmentGrant"):N02} (entered manually).";
            }
            catch { /*ignored*/ }
            // Also returned for an unrecognised method.
            return null;
        }

        /// <inheritdoc />
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Invokes the <see cref="PropertyChanging"/> event.
        /// </summary>
        protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null) => PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes the <see cref="PropertyChanged"/> event.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// A plain holder pairing a calculation method with display text and an enabled flag. Nothing
    /// shown here reads or fills it.
    /// </summary>
    public class JssCalculationMethodOption
    {
        public JssCalculationMethod Key { get; set; }

        public string Value { get; set; }

        public string Description { get; set; }

        public bool IsEnabled { get; set; }
    }
}
