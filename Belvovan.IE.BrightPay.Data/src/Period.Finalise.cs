using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Period
    {
        /// <summary>
        /// Finalises the given open payslips of this period: each is calculated, paid on the pay date
        /// and closed, and its employee's next payslip is opened. The changes are saved, then the
        /// year's P30s are made (the first time) or worked out again, so the month of the pay date
        /// returns them. With ResetSchedule, the employees' payslips scheduled ahead are put back to
        /// their unprocessed state.
        /// </summary>
        public void ClosePayslips(IEnumerable<Payslip> payslips, DateTime payDate, ClosePayslipsAction action)
        {
            foreach (var payslip in payslips.Where(e => e.IsOpen && e.Period == this).ToList())
            {
                payslip.Calculate();
                payslip.PayDate = payslip.LastUsedPayDate = payDate;
                payslip.IsOpen = false;

                if (action == ClosePayslipsAction.ResetSchedule)
                {
                    foreach (var scheduledPayslip in payslip.Employee.Payslips.Where(e => e.IsScheduled).ToList())
                    {
                        scheduledPayslip.Reset();
                    }
                }

                payslip.Employee.AssertPayslips();
            }

            Context.SaveChanges();

            if (Context.P30s.Any())
            {
                P30.RecalculateAll(Context);
            }
            else
            {
                P30.CreateP30s(Context);
            }

            Context.SaveChanges();
        }
    }
}
