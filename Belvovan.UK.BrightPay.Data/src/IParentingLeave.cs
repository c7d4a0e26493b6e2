using System;
using System.Collections.Generic;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A parenting leave of an employee as the data file holds it (maternity, paternity, adoption,
    /// shared parental, parental bereavement, neonatal care). It is separate from the calculators'
    /// Belvovan.UK.Workings.IParentingLeave, which a leave implements where its pay is calculated.
    /// </summary>
    public interface IParentingLeave : IEntity
    {
        long Id { get; }
        long EmployeeId { get; set; }
        Employee Employee { get; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        long StatutoryPaymentMethodId { get; set; }
        /// <summary>
        /// The first day of statutory pay is read-only and
        /// derived by each kind of leave.
        /// </summary>
        DateTime StatutoryPayStartDate { get; }
        IEnumerable<Day> Days { get; }
        bool IsRelevantTo(Payslip payslip);
        bool IsAppliedTo(Payslip payslip);
        bool IsChanged();
        void OnChanged();
        void Delete();
    }
}
