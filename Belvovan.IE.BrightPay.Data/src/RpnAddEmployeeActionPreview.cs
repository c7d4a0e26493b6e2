using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// An RPN for an employment not yet on the payroll: applying it adds the employee with the
    /// name, PPS number and employment id on the notice and links the notice to them, so the open
    /// payslip then takes its tax details as updates (as RpnUpdateFieldActionPreview).
    /// </summary>
    public class RpnAddEmployeeActionPreview : RpnActionPreview
    {
        public string Name => Rpn.RpnResult.Name.Name;

        public string Surname => Rpn.RpnResult.Name.Surname;

        public RpnAddEmployeeActionPreview(Rpn rpn)
            : base(rpn)
        {
        }

        /// <summary>
        /// One preview per unmatched notice (the latest for each PPS number and employment id).
        /// </summary>
        public static IEnumerable<RpnActionPreview> GetFromRpns(Entities context)
        {
            return context.Rpns.ToList()
                .Where(e => e.Employee == null && !e.IsNoRpn && e.RpnResult != null)
                .GroupBy(e => e.NewEmployeeIdentifier, StringComparer.OrdinalIgnoreCase)
                .Select(e => new RpnAddEmployeeActionPreview(e.OrderByDescending(f => f.Order).First()))
                .ToList();
        }

        public override void Apply(Entities context)
        {
            var employee = new Employee(context)
            {
                Name = Name,
                Surname = Surname,
                PpsNumber = Rpn.RpnResult.EmployeeId.PpsNumber
            };
            if (!string.IsNullOrEmpty(Rpn.RpnResult.EmployeeId.EmploymentId))
            {
                employee.EmploymentId = Rpn.RpnResult.EmployeeId.EmploymentId;
            }

            Rpn.Employee = employee;

            IsApplied = true;
            context.RpnActions.AddObject(new RpnAction
            {
                Date = DateTime.UtcNow,
                Rpn = Rpn,
                Field = RpnField.NewEmployee,
                NewValue = employee.FullName
            });
        }
    }
}
