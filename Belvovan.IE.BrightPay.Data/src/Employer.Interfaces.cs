using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Employer
    {
        /// <summary>
        /// The Attributes column read into a dictionary, kept until the column is written again.
        /// </summary>
        public Dictionary<string, object> AttributesDictionary { get; set; }

        /// <summary>
        /// Applies each employee's part of a PAD request to that employee's payslip of the request's
        /// period; an employee not in the file is recorded as an error on the request.
        /// </summary>
        public void ProcessPadRequest(IContext context, ClientPadRequestModel padRequest)
        {
            foreach (ClientPadRequestEmployee padEmployee in padRequest.Employees ?? new List<ClientPadRequestEmployee>())
            {
                IEmployee employee = context.Employees.FirstOrDefault(e => string.Equals(e.Guid, padEmployee.GUID, System.StringComparison.OrdinalIgnoreCase));
                if (employee == null)
                {
                    padRequest.AddError($"Unable to locate employee '{padEmployee.EmployeeName}'.");
                    continue;
                }

                employee.ProcessPadRequest(padRequest, padEmployee);
            }
        }

        /// <summary>
        /// The cached attribute dictionary is written back to the Attributes column before saving.
        /// </summary>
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

        /// <summary>
        /// A revert restores the Attributes column, so the cached dictionary is dropped and read again
        /// on next use.
        /// </summary>
        void IOnReverting.OnReverted(Entities entities)
        {
            AttributesDictionary = null;
        }
    }
}
