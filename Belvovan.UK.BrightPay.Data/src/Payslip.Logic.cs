using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Xml.Serialization;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The members of Payslip's interfaces that are read from its period, employee and items rather
    /// than stored on it.
    /// </summary>
    public partial class Payslip
    {
        public event EventHandler<ItemEventArgs<IDepartmentAssociation>> DepartmentAssociationAdded;

        public event EventHandler<ItemEventArgs<IDepartmentAssociation>> DepartmentAssociationRemoved;

        [XmlIgnore]
        public Entities Context { get; set; }

        private static List<ColumnData> _columns;

        private bool _isReloadingEntityCollection;
        private bool _isAdditionsInvalid;
        private bool _isAeAccountFieldValuesInvalid;
        private bool _isAeQualifyingSchemeDeductionsInvalid;
        private bool _isAttachmentOrderDeductionsInvalid;
        private bool _isBenefitPaymentsInvalid;
        private bool _isDailyPaymentsInvalid;
        private bool _isDeductionsInvalid;
        private bool _isDepartmentAssociationsInvalid;
        private bool _isHourlyPaymentsInvalid;
        private bool _isNationalInsuranceTableSummariesInvalid;
        private bool _isNotesInvalid;
        private bool _isPensionSchemeDeductionsInvalid;
        private bool _isPeriodPaymentsInvalid;
        private bool _isSavingsSchemeTransactionsInvalid;
        private bool _isStatutoryAdoptionPayPaymentsInvalid;
        private bool _isStatutoryMaternityPayPaymentsInvalid;
        private bool _isStatutoryPaternityPayForAdoptionPaymentsInvalid;
        private bool _isStatutoryPaternityPayPaymentsInvalid;
        private bool _isStatutorySharedParentalPayPaymentsInvalid;
        private bool _isStatutorySickPayPaymentsInvalid;
        private bool _isUsedFpsPayrollIdsInvalid;

        // Backing fields of the properties declared in Payslip.cs.
        private int? _HmrcMonthNumber;
        private DateTime? _LastPrintedDate;
        private DateTime? _LastEmailedDate;
        private DateTime? _LastExportedDate;
        private DateTime? _CloudAvailabilityDate;
        private bool _UseAlternateCumulativeCalculation;

        /// <summary>
        /// While set, Calculate does nothing, so several items can be changed before one
        /// calculation; not stored.
        /// </summary>
        [XmlIgnore]
        public bool IsCalculationDisabled { get; set; }

        /// <summary>
        /// Set when the payslip is opened or closed; not stored.
        /// </summary>
        [XmlIgnore]
        public bool IsOpenStateChanged { get; set; }

        /// <summary>
        /// Department association changes are announced from the start (DepartmentAssociationAdded,
        /// DepartmentAssociationRemoved).
        /// </summary>
        public Payslip()
        {
            ((IHasCollectionTracking)this).InitializeCollectionTracking();
        }

        /// <summary>
        /// The employee's payslip for the period before this one, if any.
        /// </summary>
        public Payslip PreviousPayslip => Employee?.Payslips.Where(e => e.Period != null && e.Period.EndDate < Period.EndDate).OrderByDescending(e => e.Period.EndDate).FirstOrDefault();

        #region Period

        /// <summary>
        /// The pay frequency of the payslip's period.
        /// </summary>
        public PeriodType PeriodType => Period?.Type;

        Belvovan.UK.Workings.PeriodType Belvovan.UK.Workings.IPayslip.PeriodType => Period.Type.ToWorkingsPeriodType();

        public int PeriodNumber => Period.Number;

        public DateTime PeriodStartDate => Period.StartDate;

        public DateTime PeriodEndDate => Period.EndDate;

        /// <summary>
        /// The pay date set on the payslip; without one, the last day of its period.
        /// </summary>
        public DateTime EstimatedPayDate => PayDate ?? Period.EndDate;

        public DateTime GetEstimatedPayDate()
        {
            return EstimatedPayDate;
        }

        #endregion

        #region Employee

        public string Title => Employee?.Title;

        public string Name => Employee?.Name;

        public string MiddleName => Employee?.MiddleName;

        public string Surname => Employee?.Surname;

        public string WorksNumber => Employee?.WorksNumber;

        public DateTime? DirectorStartDate => Employee?.DirectorStartDate;

        public DateTime? DirectorEndDate => Employee?.DirectorEndDate;

        Employee IEmployeeItem.Employee
        {
            get { return Employee; }
            set { Employee = value; }
        }

        IBankPayee IBankPayment.Payee => Employee;

        /// <summary>
        /// What the employee is paid: the net pay.
        /// </summary>
        public decimal PaymentAmount => NetPay;

        IReportItem IReportRecordSource.Item => Employee;

        #endregion

        #region Tax and National Insurance

        Belvovan.UK.Workings.CalculationBasis Belvovan.UK.Workings.IPayslip.CalculationBasis => IsPeriodOneBasis ? Belvovan.UK.Workings.CalculationBasis.PeriodOne : Belvovan.UK.Workings.CalculationBasis.Cumulative;

        Belvovan.UK.Workings.NationalInsuranceTable Belvovan.UK.Workings.IPayslip.NationalInsuranceTable => NationalInsuranceTable.Convert();

        decimal Belvovan.UK.Workings.IPayslip.FreePay { set { FreePay = value; } }

        decimal Belvovan.UK.Workings.IPayslip.TaxBeforeRegulatoryLimit { set { TaxBeforeRegulatoryLimit = value; } }

        decimal Belvovan.UK.Workings.IPayslip.Tax { set { Tax = value; } }

        decimal Belvovan.UK.Workings.IPayslip.EarningsToLel { set { EarningsToLel = value; } }

        decimal Belvovan.UK.Workings.IPayslip.EarningsFromLelToPt { set { EarningsFromLelToPt = value; } }

        decimal Belvovan.UK.Workings.IPayslip.EarningsFromPtToUel { set { EarningsFromPtToUel = value; } }

        decimal Belvovan.UK.Workings.IPayslip.EarningsFromLelToSt { set { EarningsFromLelToSt = value; } }

        decimal Belvovan.UK.Workings.IPayslip.EarningsFromStToUst { set { EarningsFromStToUst = value; } }

        decimal Belvovan.UK.Workings.IPayslip.EmployeeNIContribution { set { EmployeeNIContribution = value; } }

        decimal Belvovan.UK.Workings.IPayslip.EmployerNIContribution { set { EmployerNIContribution = value; } }

        decimal Belvovan.UK.Workings.IPayslip.EmployeeNIRefund { set { EmployeeNIRefund = value; } }

        decimal Belvovan.UK.Workings.IPayslip.EmployeeNIContributionMinusRefund { set { EmployeeNIContributionMinusRefund = value; } }

        decimal Belvovan.UK.Workings.IPayslip.EmployerNIClass1aContribution { set { EmployerNIClass1aContribution = value; } }

        decimal Belvovan.UK.Workings.IPayslip.StudentLoanDeduction { set { StudentLoanDeduction = value; } }

        decimal Belvovan.UK.Workings.IPayslip.PostgraduateLoanDeduction { set { PostgraduateLoanDeduction = value; } }

        public bool IsStudentLoanPlan1 => StudentLoanPlan == StudentLoanPlan.Plan1;

        public bool IsStudentLoanPlan2 => StudentLoanPlan == StudentLoanPlan.Plan2;

        public bool IsStudentLoanPlan4 => StudentLoanPlan == StudentLoanPlan.Plan4;

        public bool IsPostgraduateLoan => PostgraduateLoanPlan != PostgraduateLoanPlan.NotApplicable;

        /// <summary>
        /// The minimum wage that applies: the employee's profile, and for the national minimum
        /// wage the age band the employee is in at the end of the period.
        /// </summary>
        public Belvovan.UK.Workings.MinimumWageCategory MinimumWageCategory
        {
            get
            {
                switch (MinimumWageProfile)
                {
                    case MinimumWageProfile.ApprenticeMinimumWage:
                        return Belvovan.UK.Workings.MinimumWageCategory.NationalMinimumWage_Apprentice;
                    case MinimumWageProfile.UkLivingWage:
                        return Belvovan.UK.Workings.MinimumWageCategory.UkLivingWage;
                    case MinimumWageProfile.LondonLivingWage:
                        return Belvovan.UK.Workings.MinimumWageCategory.LondonLivingWage;
                    case MinimumWageProfile.NotEntitled:
                        return Belvovan.UK.Workings.MinimumWageCategory.NotEntitled;
                }

                int? age = Employee?.GetAge(Period.EndDate);
                if (age == null)
                {
                    return Belvovan.UK.Workings.MinimumWageCategory.NationalLivingWage;
                }

                return age >= 21 ? Belvovan.UK.Workings.MinimumWageCategory.NationalLivingWage
                    : age >= 18 ? Belvovan.UK.Workings.MinimumWageCategory.NationalMinimumWage_18to20
                    : Belvovan.UK.Workings.MinimumWageCategory.NationalMinimumWage_Under18;
            }
        }

        #endregion

        #region Director's National Insurance to date

        /// <summary>
        /// The director's National Insurance figures to date: the summaries of the employee's closed
        /// payslips of the year up to this one, and of this one.
        /// </summary>
        void IStatement.Calculate()
        {
            Calculate();
        }

        private IEnumerable<PayslipNationalInsuranceTableSummary> GetSummariesToDate()
        {
            return Employee.Payslips.Where(e => e == this || (!e.IsOpen && e.Period.EndDate <= Period.EndDate)).SelectMany(e => e.NationalInsuranceTableSummaries);
        }

        IEnumerable<Belvovan.UK.Workings.INationalInsuranceTableSummary> Belvovan.UK.Workings.IDirectorPayslip.NationalInsuranceTableSummaries => NationalInsuranceTableSummaries;

        public Dictionary<Belvovan.UK.Workings.NationalInsuranceTable, decimal> NicablePayToDate
        {
            get
            {
                return Employee.Payslips.Where(e => e == this || (!e.IsOpen && e.Period.EndDate <= Period.EndDate))
                    .GroupBy(e => e.NationalInsuranceTable.Convert()).ToDictionary(e => e.Key, e => e.Sum(f => f.NicablePay));
            }
        }

        public decimal EarningsToLelToDate => GetSummariesToDate().Sum(e => e.EarningsToLel);

        public decimal EarningsFromLelToPtToDate => GetSummariesToDate().Sum(e => e.EarningsFromLelToPt);

        public decimal EarningsFromPtToUelToDate => GetSummariesToDate().Sum(e => e.EarningsFromPtToUel);

        public decimal EarningsFromLelToStToDate => GetSummariesToDate().Sum(e => e.EarningsFromLelToSt);

        public decimal EarningsFromStToUstToDate => GetSummariesToDate().Sum(e => e.EarningsFromStToUst);

        public decimal EmployeeNIContributionToDate => GetSummariesToDate().Sum(e => e.EmployeeContribution);

        public decimal EmployerNIContributionToDate => GetSummariesToDate().Sum(e => e.EmployerContribution);

        #endregion

        #region Items and departments

        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

        IEnumerable<IDepartmentAssociation> IPrimaryReportRecordSource.DepartmentAssociations => DepartmentAssociations;

        /// <summary>
        /// The items on the payslip: payments, additions, deductions, statutory payments.
        /// </summary>
        public IEnumerable<IPayslipItem> IPayslipItems => Additions.Cast<object>().Concat(Deductions).Concat(HourlyPayments).Concat(DailyPayments).Concat(PeriodPayments)
            .Concat(PensionSchemeDeductions).Concat(SavingsSchemeTransactions).Concat(StatutorySickPayPayments).Concat(StatutoryMaternityPayPayments)
            .Concat(StatutoryPaternityPayPayments).Concat(StatutoryPaternityPayForAdoptionPayments).Concat(StatutoryAdoptionPayPayments)
            .Concat(StatutorySharedParentalPayPayments).Concat(OrdinaryStatutoryPaternityPayPayments).Concat(OrdinaryStatutoryPaternityPayForAdoptionPayments)
            .Concat(AdditionalStatutoryPaternityPayPayments).Concat(AdditionalStatutoryPaternityPayForAdoptionPayments).OfType<IPayslipItem>();

        /// <summary>
        /// The payslip's additions and deductions, in which a new item takes its order.
        /// </summary>
        public IEnumerable<IStatementItem> AdditionsAndDeductions => Additions.Cast<IStatementItem>().Concat(Deductions);

        /// <summary>
        /// The highest order of the payslip's items of the given type (0 without any), so a new
        /// item goes after them.
        /// </summary>
        public int GetItemsMaxOrder(Type type)
        {
            return IPayslipItems.Where(e => type.IsInstanceOfType(e)).Select(e => e.Order).DefaultIfEmpty(0).Max();
        }

        public bool IsZeroSource()
        {
            return GrossPay == decimal.Zero && NetPay == decimal.Zero;
        }

        /// <summary>
        /// The value of a property path of the payslip, such as "GrossPay" or
        /// "PreviousPayslip.NetPay" (the names of GetColumns); null where a step is null.
        /// </summary>
        public object Query(string query)
        {
            object value = this;
            foreach (string name in query.Split('.'))
            {
                if (value == null)
                {
                    return null;
                }

                value = value.GetType().GetProperty(name)?.GetValue(value, null);
            }

            return value;
        }

        void IHasCollectionTracking.InitializeCollectionTracking()
        {
            DepartmentAssociations.AssociationChanged += DepartmentAssociations_AssociationChanged;
        }

        private void DepartmentAssociations_AssociationChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action == CollectionChangeAction.Add)
            {
                DepartmentAssociationAdded?.Invoke(this, new ItemEventArgs<IDepartmentAssociation>((IDepartmentAssociation)e.Element));
            }
            else if (e.Action == CollectionChangeAction.Remove)
            {
                DepartmentAssociationRemoved?.Invoke(this, new ItemEventArgs<IDepartmentAssociation>((IDepartmentAssociation)e.Element));
            }
        }

        #endregion

        /// <summary>
        /// Works out the payslip from its items: the basic pay from its period, hourly and daily
        /// payments, the gross pay with its additions and statutory payments, the tax, National
        /// Insurance and loan deductions from the calculators (Belvovan.UK.Workings.Calculator) on
        /// the pay each is taken from, and the net pay after every deduction.
        /// </summary>
        public void Calculate(bool calculateOnlyIfRequiresUpdate = false)
        {
            // Nothing is worked out while calculation is held off, nor, when only a payslip that
            // requires it is to be updated, for a payslip with no unsaved change.
            if (IsCalculationDisabled || (calculateOnlyIfRequiresUpdate && EntityState == System.Data.Entity.EntityState.Unchanged))
            {
                return;
            }

            List<Addition> additions = Additions.ToList();
            List<Deduction> deductions = Deductions.ToList();
            decimal statutoryPay = SumOfStatutoryPay;

            BasicPay = PeriodPayments.Sum(e => e.Amount) + HourlyPayments.Sum(e => e.Amount) + DailyPayments.Sum(e => e.Amount) + PiecePayments.Sum(e => e.Amount);
            GrossPayForPercentageAdditions = BasicPay + statutoryPay;
            // Additions liable to neither PAYE nor NI are not gross pay, and deductions taken before
            // either come off it.
            GrossPay = GrossPayForPercentageAdditions + additions.Sum(e => e.Amount) - SumOfNonLiableAdditions - SumOfBeforeLiabilityDeductions;

            // Auto enrolment contributions are taken on the gross pay; under a net pay arrangement the employee's
            // share comes off before tax.
            List<AeQualifyingSchemeDeduction> aeDeductions = AeQualifyingSchemeDeductions.ToList();
            aeDeductions.ForEach(e => e.Calculate());
            decimal aeNetPayArrangementContributions = aeDeductions.Where(e => e.TaxReliefMethod == TaxReliefMethod.NetPayArrangement).Sum(e => e.EmployeeContributionAmount + e.EmployeeAdditionalVoluntaryContributionAmount);

            TaxablePay = GetSumOfPayments(true, false) + statutoryPay + additions.Where(e => e.IsPayeDeducted).Sum(e => e.Amount) - deductions.Where(e => e.IsDeductedBeforePaye).Sum(e => e.Amount) - aeNetPayArrangementContributions;
            NicablePay = GetSumOfPayments(false, true) + statutoryPay + additions.Where(e => e.IsNationalInsuranceDeducted).Sum(e => e.Amount) - deductions.Where(e => e.IsDeductedBeforeNationalInsurance).Sum(e => e.Amount);

            List<Payslip> earlier = Employee.Payslips.Where(e => e != this && !e.IsOpen && e.Period != null && e.Period.EndDate < Period.EndDate).ToList();
            CumulativeTaxablePay = Employee.StartingCumulativeTaxablePay + PreviousEmploymentCumulativePay + earlier.Sum(e => e.TaxablePay) + TaxablePay;
            CumulativeTax = Employee.StartingCumulativeTax + PreviousEmploymentCumulativeTax + earlier.Sum(e => e.Tax);

            Belvovan.UK.Workings.Calculator.Calculate(this);
            CumulativeTax += Tax;
            EmployeeNIContributionMinusRefund = EmployeeNIContribution - EmployeeNIRefund;

            NetPay = GrossPay + SumOfNonLiableAdditions - Tax - EmployeeNIContributionMinusRefund - StudentLoanDeduction - PostgraduateLoanDeduction - SumOfAfterLiabilityDeductions;
        }

        /// <summary>
        /// The period, hourly, daily and piece payments liable to PAYE or to National Insurance.
        /// </summary>
        public decimal SumOfLiablePayments => GetSumOfPayments(true, true);

        /// <summary>
        /// The payments liable to PAYE (isPaye), to National Insurance (isNationalInsurance), or,
        /// with both, to either.
        /// </summary>
        private decimal GetSumOfPayments(bool isPaye, bool isNationalInsurance)
        {
            Func<bool, bool, bool> isLiable = (paye, nationalInsurance) => (isPaye && paye) || (isNationalInsurance && nationalInsurance);
            return PeriodPayments.Where(e => isLiable(e.IsPayeDeducted, e.IsNationalInsuranceDeducted)).Sum(e => e.Amount)
                + HourlyPayments.Where(e => isLiable(e.IsPayeDeducted, e.IsNationalInsuranceDeducted)).Sum(e => e.Amount)
                + DailyPayments.Where(e => isLiable(e.IsPayeDeducted, e.IsNationalInsuranceDeducted)).Sum(e => e.Amount)
                + PiecePayments.Where(e => isLiable(e.IsPayeDeducted, e.IsNationalInsuranceDeducted)).Sum(e => e.Amount);
        }

        public override string ToString()
        {
            return string.Format("{0} {1:d}", Employee, Period?.EndDate);
        }
    }
}
