using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// An HMRC form telling an employee why statutory pay is not (or no longer) paid (SSP1, SMP1,
    /// SAP1, SPP1): the employer's and employee's details, the reasons ticked and the dates the
    /// form gives. The form's templates map its properties by name; AsDictionary gives the same
    /// fields for the e-mailed copy.
    /// </summary>
    public abstract class StatutoryPayForm : INotifyPropertyChanged
    {
        private Employer _employer;
        private Employee _employee;

        public Employer Employer
        {
            get { return _employer; }
            set { _employer = value; OnPropertyChanged(); }
        }

        public Employee Employee
        {
            get { return _employee; }
            set { _employee = value; OnPropertyChanged(); }
        }

        public string EmployerName => Employer?.Name;

        public string EmployerAddress => Employer == null ? null : string.Join(", ", new[] { Employer.AddressLine1, Employer.AddressLine2, Employer.AddressLine3, Employer.AddressLine4, Employer.PostCode }.Where(e => !string.IsNullOrEmpty(e)));

        public string PayeReference => Employer?.FullPayeReference;

        public string EmployeeName => Employee?.FullName;

        public string NationalInsuranceNumber => Employee?.NationalInsuranceNumber;

        public string WorksNumber => Employee?.WorksNumber;

        /// <summary>
        /// The date the form is made.
        /// </summary>
        public DateTime Date => DateTimeUtilities.UtcToday;

        /// <summary>
        /// The form's reasons, each true when ticked.
        /// </summary>
        protected abstract IEnumerable<bool> GetReasons();

        public bool IsNoReason()
        {
            return !GetReasons().Any(e => e);
        }

        /// <summary>
        /// The form's fields by name (the employer and employee by their details), dates as
        /// dd/MM/yyyy.
        /// </summary>
        public Dictionary<string, object> AsDictionary()
        {
            return GetType().GetProperties().Where(e => e.Name != nameof(Employer) && e.Name != nameof(Employee))
                .ToDictionary(e => e.Name, e =>
                {
                    object value = e.GetValue(this);
                    return value is DateTime date ? date.ToString("dd/MM/yyyy") : value;
                });
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// SSP1: why Statutory Sick Pay is not paid, or has stopped, so the employee can claim benefit.
    /// </summary>
    public class Ssp1 : StatutoryPayForm
    {
        public bool IsMedicalInformationEnclosed { get; set; }
        public bool IsSspPaid { get; set; }
        public DateTime? FirstDayOfSickness { get; set; }
        /// <summary>
        /// The last day SSP was (or will be) paid for.
        /// </summary>
        public DateTime? LastDayOfSsp { get; set; }
        public bool IsEarningsBelowLowerEarningsLimit { get; set; }
        public bool IsSickForLessThanFourDays { get; set; }
        public bool IsMaximumEntitlementReached { get; set; }
        public bool IsLinkedToBenefitClaim { get; set; }
        public bool IsContractEnded { get; set; }
        public bool IsInMaternityPayPeriod { get; set; }
        public bool IsInLegalCustody { get; set; }
        public bool IsInTradeDispute { get; set; }
        public bool IsNoWorkDoneUnderContract { get; set; }

        protected override IEnumerable<bool> GetReasons()
        {
            return new[] { IsEarningsBelowLowerEarningsLimit, IsSickForLessThanFourDays, IsMaximumEntitlementReached, IsLinkedToBenefitClaim, IsContractEnded, IsInMaternityPayPeriod, IsInLegalCustody, IsInTradeDispute, IsNoWorkDoneUnderContract };
        }
    }

    /// <summary>
    /// SMP1: why Statutory Maternity Pay is not paid.
    /// </summary>
    public class Smp1 : StatutoryPayForm
    {
        /// <summary>
        /// The Sunday the expected week of childbirth starts.
        /// </summary>
        public DateTime? EwcStartDate { get; set; }
        /// <summary>
        /// The 15th week before the expected week of childbirth.
        /// </summary>
        public DateTime? QualifyingWeekStartDate => EwcStartDate?.AddDays(-15 * 7);
        public bool IsNotEmployedLongEnough { get; set; }
        public bool IsEarningsBelowLowerEarningsLimit { get; set; }
        public bool IsEmploymentEndedBeforeQualifyingWeek { get; set; }
        public bool IsNoticeNotGiven { get; set; }
        public bool IsMedicalEvidenceNotGiven { get; set; }
        public bool IsInLegalCustody { get; set; }

        protected override IEnumerable<bool> GetReasons()
        {
            return new[] { IsNotEmployedLongEnough, IsEarningsBelowLowerEarningsLimit, IsEmploymentEndedBeforeQualifyingWeek, IsNoticeNotGiven, IsMedicalEvidenceNotGiven, IsInLegalCustody };
        }
    }

    /// <summary>
    /// SAP1: why Statutory Adoption Pay is not paid.
    /// </summary>
    public class Sap1 : StatutoryPayForm
    {
        /// <summary>
        /// The date the employee was told of being matched with a child.
        /// </summary>
        public DateTime? MatchingDate { get; set; }
        public DateTime? PlacementDate { get; set; }
        public bool IsNotEmployedLongEnough { get; set; }
        public bool IsEarningsBelowLowerEarningsLimit { get; set; }
        public bool IsNoticeNotGiven { get; set; }
        public bool IsEvidenceNotGiven { get; set; }
        public bool IsPartnerReceivingAdoptionPay { get; set; }
        public bool IsInLegalCustody { get; set; }

        protected override IEnumerable<bool> GetReasons()
        {
            return new[] { IsNotEmployedLongEnough, IsEarningsBelowLowerEarningsLimit, IsNoticeNotGiven, IsEvidenceNotGiven, IsPartnerReceivingAdoptionPay, IsInLegalCustody };
        }
    }

    /// <summary>
    /// SPP1: why Statutory Paternity Pay is not paid.
    /// </summary>
    public class Spp1 : StatutoryPayForm
    {
        /// <summary>
        /// The Sunday the expected week of childbirth starts, or the date of matching for an adoption.
        /// </summary>
        public DateTime? EwcStartDate { get; set; }
        public bool IsNotEmployedLongEnough { get; set; }
        public bool IsEarningsBelowLowerEarningsLimit { get; set; }
        public bool IsNotResponsibleForChild { get; set; }
        public bool IsNoticeNotGiven { get; set; }
        public bool IsLeaveOutsidePeriod { get; set; }
        public bool IsInLegalCustody { get; set; }

        protected override IEnumerable<bool> GetReasons()
        {
            return new[] { IsNotEmployedLongEnough, IsEarningsBelowLowerEarningsLimit, IsNotResponsibleForChild, IsNoticeNotGiven, IsLeaveOutsidePeriod, IsInLegalCustody };
        }
    }

    /// <summary>
    /// What the additional employment dialog asks: the employee a further employment is made for
    /// and its start date (the start of the tax year when none is given).
    /// </summary>
    public class CreateAdditionalEmploymentSettings
    {
        public Employee Employee { get; set; }
        public DateTime? StartDate { get; set; }
    }
}
