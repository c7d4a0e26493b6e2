using System;
using System.Linq;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// An employee's auto enrolment contributions to a qualifying scheme on one payslip: the employee's and employer's
    /// contributions (a percentage of the qualifying earnings or a fixed amount) and any additional voluntary contributions.
    /// </summary>
    public partial class AeQualifyingSchemeDeduction : IEntityWithDepartmentAssociations
    {
        public AeQualifyingSchemeDeduction()
        {
        }

        /// <summary>
        /// A deduction for the scheme on the payslip, its contributions set from the scheme's contribution level.
        /// </summary>
        public AeQualifyingSchemeDeduction(AeQualifyingScheme scheme, TaxReliefMethod taxReliefMethod, Payslip payslip)
        {
            Scheme = scheme;
            TaxReliefMethod = taxReliefMethod;
            EmployeeAdditionalVoluntaryContributionType = ContributionType.Amount;
            EmployerAdditionalVoluntaryContributionType = ContributionType.Amount;
            Payslip = payslip;

            if (scheme.AeContributionLevel == AeContributionLevel.FixedAmountCustom)
            {
                UseFixedAmounts();
            }
            else
            {
                ApplyMinimumContributionRates();
            }
        }

        System.Collections.Generic.IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

        /// <summary>
        /// The scheme's default fixed amounts (nothing where it has none).
        /// </summary>
        public void UseFixedAmounts()
        {
            EmployeeContributionType = ContributionType.Amount;
            EmployeeContribution = Scheme.DefaultEmployeeContributionFixedAmount ?? decimal.Zero;
            EmployerContributionType = ContributionType.Amount;
            EmployerContribution = Scheme.DefaultEmployerContributionFixedAmount ?? decimal.Zero;
        }

        /// <summary>
        /// Percentages of the qualifying earnings no lower than the scheme's rates for the payslip's period: a fixed amount
        /// or a lower percentage is replaced by the rate, a higher percentage stands.
        /// </summary>
        public void ApplyMinimumContributionRates()
        {
            DateTime date = Payslip?.Period?.EndDate ?? DateTime.Today;

            decimal employeeRate = Scheme.GetEmployeeContributionRate(date);
            if (EmployeeContributionType != ContributionType.Percentage || EmployeeContribution < employeeRate)
            {
                EmployeeContributionType = ContributionType.Percentage;
                EmployeeContribution = employeeRate;
            }

            decimal employerRate = Scheme.GetEmployerContributionRate(date);
            if (EmployerContributionType != ContributionType.Percentage || EmployerContribution < employerRate)
            {
                EmployerContributionType = ContributionType.Percentage;
                EmployerContribution = employerRate;
            }
        }

        /// <summary>
        /// Works out the qualifying earnings from the payslip's gross pay (the standard band, or the scheme's own
        /// limits for custom earnings) and the contribution amounts on them.
        /// </summary>
        public void Calculate()
        {
            if (Payslip == null || Scheme == null)
            {
                return;
            }

            var periodType = Payslip.Period.Type.ToWorkingsPeriodType();
            decimal lowerLimit = Scheme.AeEarningsBasis == AeEarningsBasis.QualifyingEarnings || Scheme.OverridingQualifyingEarningsLowerLimit == null
                ? Constants.AutoEnrolment.QualifyingEarningsLowerLimit[periodType]
                : Scheme.OverridingQualifyingEarningsLowerLimit.Value;
            decimal upperLimit = Scheme.AeEarningsBasis == AeEarningsBasis.QualifyingEarnings || Scheme.OverridingQualifyingEarningsUpperLimit == null
                ? Constants.AutoEnrolment.QualifyingEarningsUpperLimit[periodType]
                : Scheme.OverridingQualifyingEarningsUpperLimit.Value;

            QualifyingEarnings = Math.Max(decimal.Zero, Math.Min(Payslip.GrossPay, upperLimit) - lowerLimit);
            EmployerQualifyingEarnings = QualifyingEarnings;

            EmployeeContributionAmount = GetAmount(EmployeeContributionType, EmployeeContribution, QualifyingEarnings);
            EmployerContributionAmount = GetAmount(EmployerContributionType, EmployerContribution, EmployerQualifyingEarnings);
            EmployeeAdditionalVoluntaryContributionAmount = IsAdditionalVoluntaryContributionEnabled ? GetAmount(EmployeeAdditionalVoluntaryContributionType, EmployeeAdditionalVoluntaryContribution, QualifyingEarnings) : decimal.Zero;
            EmployerAdditionalVoluntaryContributionAmount = IsAdditionalVoluntaryContributionEnabled ? GetAmount(EmployerAdditionalVoluntaryContributionType, EmployerAdditionalVoluntaryContribution, EmployerQualifyingEarnings) : decimal.Zero;
        }

        // The totals add the additional voluntary contributions to the regular ones.

        public decimal TotalEmployeeContributionAmount => EmployeeContributionAmount + EmployeeAdditionalVoluntaryContributionAmount;

        public decimal TotalEmployerContributionAmount => EmployerContributionAmount + EmployerAdditionalVoluntaryContributionAmount;

        public decimal TotalContributionAmount => TotalEmployeeContributionAmount + TotalEmployerContributionAmount;

        /// <summary>
        /// The employee's contribution as a percentage of the qualifying earnings (0 without earnings).
        /// </summary>
        public decimal GetActualEmployeeContributionPercentage()
        {
            return QualifyingEarnings == decimal.Zero ? decimal.Zero : EmployeeContributionAmount * 100M / QualifyingEarnings;
        }

        /// <summary>
        /// The employer's contribution, with its additional voluntary contribution when asked, as a percentage of the
        /// employer's qualifying earnings (0 without earnings).
        /// </summary>
        public decimal GetActualEmployerContributionPercentage(bool isAdditionalVoluntaryContributionIncluded = false)
        {
            decimal amount = isAdditionalVoluntaryContributionIncluded ? TotalEmployerContributionAmount : EmployerContributionAmount;
            return EmployerQualifyingEarnings == decimal.Zero ? decimal.Zero : amount * 100M / EmployerQualifyingEarnings;
        }

        // The fixes a payslip offers when the contributions fall below the scheme's minimum for the period: the
        // minimum rates, a higher employer rate, or an additional voluntary contribution making up the shortfall.

        public void TopUpContributionRates()
        {
            ApplyMinimumContributionRates();
            Payslip?.Calculate();
        }

        /// <summary>
        /// The employer pays what the employee's contribution leaves short of the scheme's total minimum rate.
        /// </summary>
        public void TopUpEmployerContributionRate()
        {
            DateTime date = Payslip?.Period?.EndDate ?? DateTime.Today;
            decimal rate = Scheme.GetEmployeeContributionRate(date) + Scheme.GetEmployerContributionRate(date) - GetActualEmployeeContributionPercentage();
            if (EmployerContributionType != ContributionType.Percentage || EmployerContribution < rate)
            {
                EmployerContributionType = ContributionType.Percentage;
                EmployerContribution = Math.Ceiling(Math.Max(rate, Scheme.GetEmployerContributionRate(date)) * 100M) / 100M;
            }

            Payslip?.Calculate();
        }

        /// <summary>
        /// An additional voluntary contribution of the employer or the employee of the amount by which the
        /// contributions fall short of the scheme's total minimum rate on the qualifying earnings.
        /// </summary>
        public void TopUpAvc(bool isEmployer)
        {
            DateTime date = Payslip?.Period?.EndDate ?? DateTime.Today;
            decimal shortfall = GetAmount(ContributionType.Percentage, Scheme.GetEmployeeContributionRate(date) + Scheme.GetEmployerContributionRate(date), QualifyingEarnings) - TotalContributionAmount;
            if (shortfall <= decimal.Zero)
            {
                return;
            }

            // The contribution becomes an amount: the one taken so far and the shortfall.
            if (isEmployer)
            {
                EmployerAdditionalVoluntaryContributionType = ContributionType.Amount;
                EmployerAdditionalVoluntaryContribution = EmployerAdditionalVoluntaryContributionAmount + shortfall;
            }
            else
            {
                EmployeeAdditionalVoluntaryContributionType = ContributionType.Amount;
                EmployeeAdditionalVoluntaryContribution = EmployeeAdditionalVoluntaryContributionAmount + shortfall;
            }

            IsAdditionalVoluntaryContributionEnabled = true;

            Payslip?.Calculate();
        }

        private static decimal GetAmount(ContributionType type, decimal contribution, decimal earnings)
        {
            return type == ContributionType.Percentage ? Math.Round(earnings * contribution / 100M, 2, MidpointRounding.AwayFromZero) : contribution;
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
            foreach (var departmentAssociation in DepartmentAssociations.ToList())
            {
                context.DeleteObject(departmentAssociation);
            }
        }
    }
}
