using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The employer payment record of one period: the tax, NICs and statutory pay of the payslips
    /// paid in it, the recoveries and the amounts entered, carried from one period to the next.
    /// The totals are read from the payslips each time; Calculate tells the screens they changed.
    /// </summary>
    public partial class HmrcPayment : IEntityWithContext, IBankPayment, IBankPayee
    {
        // Statutory pay recovered from HMRC: 92% of it, or all of it plus 3% NIC compensation for
        // an employer that qualifies for Small Employers' Relief.
        private const decimal StandardRecoveryRate = 0.92M;
        private const decimal SmallEmployersReliefNicCompensationRate = 0.03M;
        private const decimal ApprenticeshipLevyRate = 0.005M;

        public HmrcPayment()
        {
            AnnualApprenticeshipLevyAllowance = 15000M;
        }

        public Entities Context { get; set; }

        #region Period

        private bool IsQuarterly => PeriodType == HmrcPaymentFrequency.Quarter.ToString();

        /// <summary>
        /// The tax month the period ends in: 1 for 6 April to 5 May, 3, 6, 9 or 12 for a quarter.
        /// </summary>
        public int MonthNumber => (PeriodEndDate.Year - Constants.StartOfPayrollCalendar.Year) * 12 + PeriodEndDate.Month - Constants.StartOfPayrollCalendar.Month;

        public int PeriodNumber => IsQuarterly ? MonthNumber / 3 : MonthNumber;

        public DateTime PeriodStartDate => PeriodEndDate.AddMonths(IsQuarterly ? -3 : -1).AddDays(1);

        public DateTime GetPreviousPeriodEndDate()
        {
            return PeriodStartDate.AddDays(-1);
        }

        /// <summary>
        /// Paid electronically, the amount is due by the 22nd after the period ends.
        /// </summary>
        public DateTime PaymentDueDate => new DateTime(PeriodEndDate.Year, PeriodEndDate.Month, 22, 0, 0, 0, PeriodEndDate.Kind);

        /// <summary>
        /// The payments of the year before this one, latest first.
        /// </summary>
        private IEnumerable<HmrcPayment> GetPreviousPayments()
        {
            return Context.HmrcPayments.Where(e => e.PeriodEndDate < PeriodEndDate).OrderByDescending(e => e.PeriodEndDate).ToList();
        }

        private IEnumerable<HmrcPayment> GetFollowingPayments()
        {
            return Context.HmrcPayments.Where(e => e.PeriodEndDate > PeriodEndDate).OrderBy(e => e.PeriodEndDate).ToList();
        }

        /// <summary>
        /// The closed payslips paid in the period.
        /// </summary>
        public IEnumerable<Payslip> GetRelevantPayslips()
        {
            DateTime startDate = PeriodStartDate;
            DateTime endDate = PeriodEndDate;
            return Context.Payslips.Where(e => !e.IsOpen && e.PayDate.HasValue && e.PayDate.Value >= startDate && e.PayDate.Value <= endDate).ToList();
        }

        /// <summary>
        /// The closed subcontractor payslips of the tax months of the period.
        /// </summary>
        public IEnumerable<SubcontractorPayslip> GetRelevantSubcontractorPayslips()
        {
            DateTime startDate = PeriodStartDate;
            DateTime endDate = PeriodEndDate;
            return Context.SubcontractorPayslips.Where(e => !e.IsOpen && e.TaxPeriodEndDate >= startDate && e.TaxPeriodEndDate <= endDate).ToList();
        }

        #endregion

        #region Income tax

        public decimal GrossTax => GetRelevantPayslips().Sum(e => e.Tax);

        public decimal GrossCisDeduction => GetRelevantSubcontractorPayslips().Sum(e => e.CisDeduction);

        public decimal StudentLoan => GetRelevantPayslips().Sum(e => e.StudentLoanDeduction);

        public decimal PostgraduateLoan => GetRelevantPayslips().Sum(e => e.PostgraduateLoanDeduction);

        public decimal NetIncomeTax => GrossTax + GrossCisDeduction - DeductionsFromSubcontractors + TaxRefundReceived + StudentLoan + PostgraduateLoan;

        #endregion

        #region National insurance

        public decimal EmployeeNationalInsuranceContributions => GetRelevantPayslips().Sum(e => e.EmployeeNIContributionMinusRefund);

        public decimal EmployerNationalInsuranceContributions => GetRelevantPayslips().Sum(e => e.EmployerNIContribution);

        public decimal GrossNationalInsuranceContributions => EmployeeNationalInsuranceContributions + EmployerNationalInsuranceContributions;

        private decimal GetStatutoryPay(Func<Payslip, IEnumerable<decimal>> amounts)
        {
            return GetRelevantPayslips().SelectMany(amounts).Sum();
        }

        private decimal StatutoryMaternityPay => GetStatutoryPay(e => e.StatutoryMaternityPayPayments.Select(f => f.Amount));

        private decimal StatutoryPaternityPay => GetStatutoryPay(e => e.StatutoryPaternityPayPayments.Select(f => f.Amount)
            .Concat(e.StatutoryPaternityPayForAdoptionPayments.Select(f => f.Amount))
            .Concat(e.OrdinaryStatutoryPaternityPayPayments.Select(f => f.Amount))
            .Concat(e.OrdinaryStatutoryPaternityPayForAdoptionPayments.Select(f => f.Amount))
            .Concat(e.AdditionalStatutoryPaternityPayPayments.Select(f => f.Amount))
            .Concat(e.AdditionalStatutoryPaternityPayForAdoptionPayments.Select(f => f.Amount)));

        private decimal StatutoryAdoptionPay => GetStatutoryPay(e => e.StatutoryAdoptionPayPayments.Select(f => f.Amount));

        private decimal StatutorySharedParentalPay => GetStatutoryPay(e => e.StatutorySharedParentalPayPayments.Select(f => f.Amount));

        private decimal StatutoryNeonatalCarePay => GetStatutoryPay(e => e.StatutoryNeonatalCarePayPayments.Select(f => f.Amount));

        private decimal StatutoryParentalBereavementPay => GetStatutoryPay(e => e.StatutoryParentalBereavementPayPayments.Select(f => f.Amount));

        private bool IsSmallEmployersRelief => Context.Employer.IsSmallEmployersRelief;

        private decimal GetRecovered(decimal amount)
        {
            return Math.Round(IsSmallEmployersRelief ? amount : amount * StandardRecoveryRate, 2, MidpointRounding.AwayFromZero);
        }

        private decimal GetNicCompensation(decimal amount)
        {
            return IsSmallEmployersRelief ? Math.Round(amount * SmallEmployersReliefNicCompensationRate, 2, MidpointRounding.AwayFromZero) : decimal.Zero;
        }

        public decimal TotalStatutoryMaternityPayRecovered => GetRecovered(StatutoryMaternityPay);

        public decimal TotalStatutoryMaternityPayNicCompensation => GetNicCompensation(StatutoryMaternityPay);

        public decimal TotalStatutoryPaternityPayRecovered => GetRecovered(StatutoryPaternityPay);

        public decimal TotalStatutoryPaternityPayNicCompensation => GetNicCompensation(StatutoryPaternityPay);

        public decimal TotalStatutoryAdoptionPayRecovered => GetRecovered(StatutoryAdoptionPay);

        public decimal TotalStatutoryAdoptionPayNicCompensation => GetNicCompensation(StatutoryAdoptionPay);

        public decimal TotalStatutorySharedParentalPayRecovered => GetRecovered(StatutorySharedParentalPay);

        public decimal TotalStatutorySharedParentalPayNicCompensation => GetNicCompensation(StatutorySharedParentalPay);

        public decimal TotalStatutoryNeonatalCarePayRecovered => GetRecovered(StatutoryNeonatalCarePay);

        public decimal TotalStatutoryNeonatalCarePayNicCompensation => GetNicCompensation(StatutoryNeonatalCarePay);

        public decimal TotalStatutoryParentalBereavementPayRecovered => GetRecovered(StatutoryParentalBereavementPay);

        public decimal TotalStatutoryParentalBereavementPayNicCompensation => GetNicCompensation(StatutoryParentalBereavementPay);

        private decimal TotalStatutoryPayRecoveredAndNicCompensation => TotalStatutoryMaternityPayRecovered + TotalStatutoryMaternityPayNicCompensation
            + TotalStatutoryPaternityPayRecovered + TotalStatutoryPaternityPayNicCompensation
            + TotalStatutoryAdoptionPayRecovered + TotalStatutoryAdoptionPayNicCompensation
            + TotalStatutorySharedParentalPayRecovered + TotalStatutorySharedParentalPayNicCompensation
            + TotalStatutoryNeonatalCarePayRecovered + TotalStatutoryNeonatalCarePayNicCompensation
            + TotalStatutoryParentalBereavementPayRecovered + TotalStatutoryParentalBereavementPayNicCompensation;

        /// <summary>
        /// The employer's NICs of the period set against what is left of the year's Employment
        /// Allowance after the earlier periods' claims.
        /// </summary>
        public decimal EmploymentAllowanceClaim
        {
            get
            {
                if (!Context.Employer.IsClaimingEmploymentAllowance)
                {
                    return decimal.Zero;
                }

                decimal remaining = Context.Employer.EmploymentAllowanceLimit - GetPreviousPayments().Sum(e => e.EmploymentAllowanceClaim);
                return Math.Max(decimal.Zero, Math.Min(EmployerNationalInsuranceContributions, remaining));
            }
        }

        /// <summary>
        /// 0.5% of the year's pay bill to the end of the period, less the allowance for the months
        /// so far, less the levy of the earlier periods.
        /// </summary>
        public decimal TotalApprenticeshipLevy
        {
            get
            {
                if (!IsPayingApprenticeshipLevy)
                {
                    return decimal.Zero;
                }

                DateTime endDate = PeriodEndDate;
                decimal payBill = Context.Payslips.Where(e => !e.IsOpen && e.PayDate.HasValue && e.PayDate.Value >= Constants.StartOfPayrollCalendar && e.PayDate.Value <= endDate).ToList().Sum(e => e.NicablePay);
                decimal levyToDate = Math.Max(decimal.Zero, Math.Round(payBill * ApprenticeshipLevyRate - AnnualApprenticeshipLevyAllowance * MonthNumber / 12, 2, MidpointRounding.AwayFromZero));
                return levyToDate - GetPreviousPayments().Sum(e => e.TotalApprenticeshipLevy);
            }
        }

        public decimal NetNationalInsuranceContributions => GrossNationalInsuranceContributions - TotalStatutoryPayRecoveredAndNicCompensation + StatutoryPayAidReceived - EmploymentAllowanceClaim + TotalApprenticeshipLevy;

        /// <summary>
        /// Statutory pay recovered, its NIC compensation or CIS deductions suffered: the amounts an
        /// EPS reports.
        /// </summary>
        public bool HasRecoverableAmounts()
        {
            return TotalStatutoryPayRecoveredAndNicCompensation != decimal.Zero || DeductionsFromSubcontractors != decimal.Zero;
        }

        #endregion

        #region Amount due

        /// <summary>
        /// What the previous period left unpaid (negative where it was overpaid).
        /// </summary>
        public decimal ShortfallFromPreviousPeriods => GetPreviousPayments().FirstOrDefault()?.Balance ?? decimal.Zero;

        public decimal Adjustment => AdditionalAmount;

        public decimal NetAdjustment => ShortfallFromPreviousPeriods + Adjustment;

        public decimal AmountDue => NetIncomeTax + NetNationalInsuranceContributions + NetAdjustment;

        public decimal Balance => AmountDue - AmountPaid;

        /// <summary>
        /// Tells the screens the totals changed; with isFollowingCalculated the later periods too,
        /// since what is left unpaid carries forward.
        /// </summary>
        public void Calculate(bool isFollowingCalculated)
        {
            OnPropertyChanged(string.Empty);
            if (isFollowingCalculated)
            {
                foreach (HmrcPayment payment in GetFollowingPayments())
                {
                    payment.Calculate(false);
                }
            }
        }

        /// <summary>
        /// Replaces the payments of the file with one for each month (12) or quarter (4) of the
        /// tax year.
        /// </summary>
        public static void CreateHmrcPayments(Entities context, HmrcPaymentFrequency frequency)
        {
            foreach (HmrcPayment payment in context.HmrcPayments.ToList())
            {
                context.DeleteObject(payment);
            }

            int months = frequency == HmrcPaymentFrequency.Quarter ? 3 : 1;
            DateTime baseDate = Constants.StartOfPayrollCalendar.AddDays(-1);
            for (int i = months; i <= 12; i += months)
            {
                context.HmrcPayments.AddObject(new HmrcPayment { PeriodType = frequency.ToString(), PeriodEndDate = baseDate.AddMonths(i) });
            }
        }

        #endregion

        #region Bank payment

        public DateTime? PayDate => PaymentDate ?? PaymentDueDate;

        public IBankPayee Payee => this;

        public decimal PaymentAmount => OverridingPaymentAmount != decimal.Zero ? OverridingPaymentAmount : Balance;

        public PaymentMethod PaymentMethod { get; set; }

        public string PaymentBankName { get; set; }

        public string PaymentBankBranch { get; set; }

        public string PaymentBankSortCode { get; set; }

        public string PaymentBankAccountName { get; set; }

        public string PaymentBankAccountNumber { get; set; }

        public string PaymentBankReference { get; set; }

        public string PaymentBankBacsHash { get; set; }

        string IBankPayee.Name => PaymentBankAccountName;

        string IBankPayee.AddressLine1 => null;

        string IBankPayee.AddressLine2 => null;

        string IBankPayee.AddressLine3 => null;

        string IBankPayee.AddressLine4 => null;

        string IBankPayee.PostCode => null;

        /// <summary>
        /// HMRC's account for PAYE, and the reference that tells it the payment: the accounts
        /// office reference, the year the tax year ends in and the tax month.
        /// </summary>
        public void ResetBankPaymentDetails()
        {
            PaymentMethod = PaymentMethod.CreditTransfer;
            PaymentBankName = "Government Banking Service";
            PaymentBankBranch = null;
            PaymentBankSortCode = "083210";
            PaymentBankAccountName = "HMRC Cumbernauld";
            PaymentBankAccountNumber = "12001039";
            PaymentBankReference = string.Format("{0}{1:00}{2:00}", Context.Employer.AccountsOfficeReference, Constants.StartOfFollowingPayrollCalendar.Year % 100, MonthNumber);
            PaymentBankBacsHash = null;
        }

        #endregion
    }
}
