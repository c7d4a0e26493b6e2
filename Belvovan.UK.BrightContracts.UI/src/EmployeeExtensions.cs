using System;
using Belvovan.UK.BrightContracts.Data;

namespace Belvovan.UK.BrightContracts.UI
{
    /// <summary>
    /// What the screens do to an employee that the data layer's Employee does not hold.
    /// </summary>
    internal static class EmployeeExtensions
    {
        /// <summary>
        /// The employee has been given the privacy policy as it stands now.
        /// </summary>
        public static void MarkAsHavingLatestPrivacyPolicy(this Employee employee)
        {
            employee.DateOfPrivacyPolicy = DateTime.Now;
            employee.IsPrivacyPolicyOutOfDate = false;
        }
    }
}
