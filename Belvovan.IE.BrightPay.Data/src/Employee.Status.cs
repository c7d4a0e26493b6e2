using System;
using System.Linq;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Employee
    {
        /// <summary>
        /// Whether the employee has reached the age, in whole years, at the date (false with no date of
        /// birth).
        /// </summary>
        private bool IsAtAge(int age, DateTime date)
        {
            if (!DateOfBirth.HasValue)
            {
                return false;
            }

            var dateOfBirth = DateOfBirth.Value.Date;
            var years = date.Year - dateOfBirth.Year;
            if (date.Date < dateOfBirth.AddYears(years))
            {
                years--;
            }

            return years >= age;
        }

        /// <summary>
        /// An employee with no date of birth is taken to be of taxpayer age.
        /// </summary>
        public bool IsAtTaxPayerAge(DateTime date)
        {
            return !DateOfBirth.HasValue || IsAtAge(Constants.Age.TaxPayerAge, date);
        }

        public bool IsAtStatePensionAge(DateTime date)
        {
            return IsAtAge(Constants.Age.MinStatePensionAge, date);
        }

        /// <summary>
        /// Brings the starter flag of every payslip in line with the start date.
        /// </summary>
        public void UpdateIsStarter()
        {
            foreach (var payslip in Payslips.ToList())
            {
                payslip.UpdateIsStarter();
            }
        }

        /// <summary>
        /// Brings the leaver flags of every payslip in line with the leave date.
        /// </summary>
        public void UpdateIsLeaver()
        {
            foreach (var payslip in Payslips.ToList())
            {
                payslip.UpdateIsLeaver();
            }
        }
    }

    public partial class Payslip
    {
        /// <summary>
        /// A payslip is the starter's when the employee's start date falls in its period.
        /// </summary>
        public void UpdateIsStarter()
        {
            IsStarter = Employee.StartDate.HasValue && Employee.StartDate.Value >= Period.StartDate && Employee.StartDate.Value <= Period.EndDate;
        }

        /// <summary>
        /// A payslip is the leaver's when the employee's leave date falls in its period, and after
        /// leaving when the period starts after that date.
        /// </summary>
        public void UpdateIsLeaver()
        {
            IsLeaver = Employee.LeaveDate.HasValue && Employee.LeaveDate.Value >= Period.StartDate && Employee.LeaveDate.Value <= Period.EndDate;
            IsAfterLeaving = Employee.LeaveDate.HasValue && Employee.LeaveDate.Value < Period.StartDate;
        }

        /// <summary>
        /// After a change of the payslip's settings (basis, credits, departments) an open payslip is
        /// worked out again.
        /// </summary>
        public void OnSettingsChanged()
        {
            Calculate();
        }
    }
}
