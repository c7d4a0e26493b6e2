using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities.Importing;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// What the payslip item imports (additions, deductions, hourly payments) share: the columns that
    /// find the employee a row belongs to.
    /// </summary>
    public static class ImportableDynamicPayslipItem
    {
        /// <summary>
        /// The employee identity columns of the employee import (name, surname, works number, PPS
        /// number, employment ID).
        /// </summary>
        public static List<ImportProperty> GetEmployeeMatchingImportProperties()
        {
            return Employee.GetImportProperties(false).Where(e => e != null && e.IsIdentity).ToList();
        }
    }
}
