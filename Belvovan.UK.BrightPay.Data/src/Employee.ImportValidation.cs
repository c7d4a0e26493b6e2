/*
 * Screens and reroutes pending import changes for an employee. Validate drops queued actions whose
 * dates, directorship or off-payroll status fail the entity's checks, so only the remaining
 * actions are applied. GetOverridingUpdateInfo sends writes of properties shared with payslips to
 * the open payslip, when there is one. OnImportCancelled deletes the employee.
 */
namespace Belvovan.UK.BrightPay.Data
{
	#region Namespaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Xml.Serialization;
using Belvovan.Utilities;
using Belvovan.Utilities.Exporting;

using UtilitiesImporting = Belvovan.Utilities.Importing;

	#endregion

	/// <summary>
	/// An object representation of the Employee EDM entity.
	/// </summary>
    public partial class Employee : EntityObject, Belvovan.BrightPay.Cloud.Data.IEmployee, INotifyPropertyChanging, INotifyPropertyChanged, UtilitiesImporting.IUpdateableImportable, IOnExporting, IOnExported, IEmailRecipient
    {

		#region Class Methods

        void UtilitiesImporting.IImportable.OnImportCancelled()
        {
            // A cancelled import removes this employee rather than keeping a partly imported
            // record.
            Delete();
        }

        void UtilitiesImporting.IUpdateableImportable.Validate(List<UtilitiesImporting.ImportAction> actions)
        {
            // Only the first action for each property name is checked, and names must match
            // exactly, case included.
            UtilitiesImporting.ImportAction action = actions.FirstOrDefault(a => string.Equals(a.PropertyName, "StartDate"));
            if (action != null && IsStartDateInvalid((DateTime?)action.Value))
                actions.Remove(action);

            action = actions.FirstOrDefault(a => string.Equals(a.PropertyName, "LeaveDate"));
            if (action != null && IsLeaveDateInvalid((DateTime?)action.Value))
                actions.Remove(action);



            action = actions.FirstOrDefault(a => string.Equals(a.PropertyName, "IsDirectorDuringYear"));

            UtilitiesImporting.ImportAction directorStartDateAction = actions.FirstOrDefault(a => string.Equals(a.PropertyName, "DirectorStartDate"));
            UtilitiesImporting.ImportAction directorEndDateAction = actions.FirstOrDefault(a => string.Equals(a.PropertyName, "DirectorEndDate"));

            // The directorship fields are validated as a set. If any one of them is imported, the
            // missing ones are taken from the current entity. For example, importing only
            // DirectorEndDate checks it against the existing IsDirectorDuringYear and
            // DirectorStartDate.
            if (action != null || directorStartDateAction != null || directorEndDateAction != null)
            {
                bool isDirectorDuringYear = (bool?)action?.Value ?? IsDirectorDuringYear;
                DateTime? startDate = (DateTime?)directorStartDateAction?.Value ?? DirectorStartDate;
                DateTime? endDate = (DateTime?)directorEndDateAction?.Value ?? DirectorEndDate;

                if (IsDirectorshipInvalid(isDirectorDuringYear, startDate, endDate))
                {
                    // An invalid combination discards all three actions together. Removing a null
                    // action finds nothing and leaves the list unchanged.
                    actions.Remove(action);
                    actions.Remove(directorStartDateAction);
                    actions.Remove(directorEndDateAction);
                }
            }



            // The lookup is repeated because the director action may already have been removed
            // above. These three checks use the employee's current off-payroll flag, not an
            // imported one.
            action = actions.FirstOrDefault(a => string.Equals(a.PropertyName, "IsDirectorDuringYear"));
            if (action != null && IsOffPayrollWorker)
                actions.Remove(action);

            action = actions.FirstOrDefault(a => string.Equals(a.PropertyName, "StudentLoanPlan"));
            if (action != null && IsOffPayrollWorker)
                actions.Remove(action);

            action = actions.FirstOrDefault(a => string.Equals(a.PropertyName, "PostgraduateLoanPlan"));
            if (action != null && IsOffPayrollWorker)
                actions.Remove(action);
        }

        Tuple<object, System.Reflection.PropertyInfo> UtilitiesImporting.IUpdateableImportable.GetOverridingUpdateInfo(string propertyName)
        {
            // Searches IPayslipOrEmployee and the interfaces it inherits for a property with this
            // name, ignoring case.
            System.Reflection.PropertyInfo property = new Type[] { typeof(IPayslipOrEmployee) }.Concat(typeof(IPayslipOrEmployee).GetInterfaces()).SelectMany(i => i.GetProperties())
                .FirstOrDefault(i => string.Equals(i.Name, propertyName, StringComparison.OrdinalIgnoreCase));
            // Only properties with a public setter are redirected.
            if (property?.GetSetMethod() != null)
            {
                Payslip payslip = GetOpenPayslip();
                // The caller then writes the imported value to the open payslip's matching
                // property instead of to the employee.
                if (payslip != null)
                    return new Tuple<object, System.Reflection.PropertyInfo>(payslip, typeof(Payslip).GetProperty(propertyName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase));
            }
            // Null leaves the update on the employee itself.
            return null;
        }

        #endregion
    }
}
