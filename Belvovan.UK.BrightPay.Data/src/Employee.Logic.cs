using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Core.Objects;
using System.Linq;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Employee
    {
        /// <summary>
        /// Raised when a payslip, rate or department association joins or leaves the employee.
        /// </summary>
        public event EventHandler<ItemEventArgs<IPayeeItem>> ItemAdded;

        public event EventHandler<ItemEventArgs<IPayeeItem>> ItemRemoved;

        [System.Xml.Serialization.XmlIgnore]
        public Dictionary<string, object> AttributesDictionary { get; set; }

        private bool _isReloadingEntityCollection;
        private bool _isDailyRatesInvalid;
        private bool _isHourlyRatesInvalid;
        private bool _isNationalInsuranceTableSummariesInvalid;
        private bool _isPastPayslipsInvalid;
        private bool _isPaternityLeavesForAdoptionInvalid;
        private bool _isPaternityLeavesInvalid;
        private bool _isPayslipsInvalid;
        private bool _isPeriodTypeAssociationsInvalid;
        private bool _isPhoneNumbersInvalid;
        private bool _isReportEmployeeAssociationsInvalid;
        private bool _isSickLeavesInvalid;
        private bool _isStartingNationalInsuranceTableSummariesInvalid;

        /// <summary>
        /// An employee is a starter of the payroll year when the start date falls in it, or when the
        /// starter is paid in arrears (started in the year before but first paid in this one).
        /// </summary>
        public void UpdateIsStarter()
        {
            IsStarter = IsStarterInArrears || (StartDate != null && StartDate >= Constants.StartOfPayrollCalendar);
        }

        /// <summary>
        /// A start date after the leave date, or after the end of the payroll year, is invalid.
        /// </summary>
        private bool IsStartDateInvalid(DateTime? startDate)
        {
            return startDate != null && ((LeaveDate != null && startDate > LeaveDate) || startDate >= Constants.StartOfFollowingPayrollCalendar);
        }

        /// <summary>
        /// A leave date before the start date, or before the start of the payroll year, is invalid.
        /// </summary>
        private bool IsLeaveDateInvalid(DateTime? leaveDate)
        {
            return leaveDate != null && ((StartDate != null && leaveDate < StartDate) || leaveDate < Constants.StartOfPayrollCalendar);
        }

        /// <summary>
        /// Director dates are only valid for a director during the year, and an end date must not
        /// come before the start date.
        /// </summary>
        private static bool IsDirectorshipInvalid(bool isDirectorDuringYear, DateTime? startDate, DateTime? endDate)
        {
            return (!isDirectorDuringYear && (startDate != null || endDate != null)) || (startDate != null && endDate != null && endDate < startDate);
        }

        IEnumerable<HourlyRate> IEntityWithHourlyRates.HourlyRates => HourlyRates;

        IEnumerable<DailyRate> IEntityWithDailyRates.DailyRates => DailyRates;

        /// <summary>
        /// The employee's age in whole years on the date; null without a date of birth.
        /// </summary>
        public int? GetAge(DateTime date)
        {
            if (DateOfBirth == null)
            {
                return null;
            }

            DateTime dateOfBirth = DateOfBirth.Value;
            int age = date.Year - dateOfBirth.Year;
            return date.Month < dateOfBirth.Month || (date.Month == dateOfBirth.Month && date.Day < dateOfBirth.Day) ? age - 1 : age;
        }

        public string GetHeOrShe()
        {
            return Gender == Gender.Female ? "she" : "he";
        }

        public string GetHisOrHer()
        {
            return Gender == Gender.Female ? "her" : "his";
        }

        /// <summary>
        /// The employee's parenting leaves of every kind.
        /// </summary>
        public IEnumerable<IParentingLeave> IParentingLeaves => AdditionalPaternityLeaves.Cast<IParentingLeave>().Concat(AdditionalPaternityLeavesForAdoption)
            .Concat(OrdinaryPaternityLeaves).Concat(OrdinaryPaternityLeavesForAdoption).Concat(NeonatalCareLeaves).Concat(ParentalBereavementLeaves);

        /// <summary>
        /// An employee's settings are always open to change; a payslip's only until it is closed.
        /// </summary>
        bool IPayslipOrEmployee.IsOpen => true;

        public bool IsDepartmentsApplicable()
        {
            return true;
        }

        /// <summary>
        /// The employee's payslip that is still open, if any.
        /// </summary>
        public Payslip GetOpenPayslip()
        {
            return Payslips.FirstOrDefault(e => e.IsOpen);
        }

        /// <summary>
        /// The closed payslip with the latest period end, if any.
        /// </summary>
        public Payslip GetMostRecentlyClosedPayslip()
        {
            return Payslips.Where(e => !e.IsOpen).OrderByDescending(e => e.Period.EndDate).FirstOrDefault();
        }

        public RecipientOption GetRecipientOption(bool isSelected = false)
        {
            // A recipient exists only with an email address or a document password; otherwise null
            // is returned.
            return !string.IsNullOrEmpty(EmailAddress) || !string.IsNullOrEmpty(DocumentPassword)
                ? new RecipientOption("EMPLOYEE", FullName, EmailAddress, DocumentPassword) { IsSelectedByDefault = isSelected }
                : null;
        }

        void IHasCollectionTracking.InitializeCollectionTracking()
        {
            Payslips.AssociationChanged += Items_AssociationChanged;
            HourlyRates.AssociationChanged += Items_AssociationChanged;
            DailyRates.AssociationChanged += Items_AssociationChanged;
            DepartmentAssociations.AssociationChanged += Items_AssociationChanged;
        }

        private void Items_AssociationChanged(object sender, CollectionChangeEventArgs e)
        {
            if (!(e.Element is IPayeeItem item))
            {
                return;
            }

            if (e.Action == CollectionChangeAction.Add)
            {
                ItemAdded?.Invoke(this, new ItemEventArgs<IPayeeItem>(item));
            }
            else if (e.Action == CollectionChangeAction.Remove)
            {
                ItemRemoved?.Invoke(this, new ItemEventArgs<IPayeeItem>(item));
            }
        }

        void IOnAdding.OnAdding(Entities entities, ObjectStateEntry entry)
        {
        }

        void IOnSaving.OnSaving(Entities entities, ObjectStateEntry entry)
        {
            if (AttributesDictionary != null)
            {
                Attributes = CollectionUtilities.Serialise(AttributesDictionary, false);
            }
        }

        void IOnReverting.OnReverting(Entities entities)
        {
        }

        void IOnReverting.OnReverted(Entities entities)
        {
            AttributesDictionary = null;
        }
    }
}
