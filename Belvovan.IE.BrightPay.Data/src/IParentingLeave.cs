/*
 * A parenting leave for an employee. It holds the leave dates, the benefit amount and the employer
 * top-up, and exposes its days and checks against payslips.
 */
using System;
using System.Collections.Generic;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IParentingLeave : IEntity
    {
        long EmployeeId { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        decimal BenefitAmount { get; set; }
        bool IsEmployerPayingBenefit { get; set; }
        TopUpMethod TopUpMethod { get; set; }
        decimal TopUp { get; set; }
        Employee Employee { get; }
        /// <summary>
        /// The first and last benefit payment dates are read-only, unlike the settable leave start
        /// and end dates.
        /// </summary>
        DateTime BenefitFirstPaymentDate { get; }
        DateTime BenefitLastPaymentDate { get; }
        string Type { get; }
        IEnumerable<Day> Days { get; }
        bool IsRelevantTo(Payslip payslip);
        bool IsAppliedTo(Payslip payslip);
        bool IsChanged();
        void OnChanged();
        void Delete();
    }
}
