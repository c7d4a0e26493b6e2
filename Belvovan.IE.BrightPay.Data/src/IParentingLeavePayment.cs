/*
 * One payslip's payment for part of a parenting leave, with dates, top-up settings and calculation
 * methods.
 */
using System;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IParentingLeavePayment : IDspBenefitPayment, IPayslipItem, IEntity, IPayslipItemWithDepartmentAssociations, IEntityWithDepartmentAssociations
    {
        IParentingLeave ParentingLeave { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        bool IsEmployerPayingBenefit { get; set; }
        TopUpMethod TopUpMethod { get; }
        decimal TopUp { get; set; }
        string Type { get; }
        /// <summary>
        /// Both calculations default calculateIfInScheduledPayslip to false. CalculateTopUpAmount
        /// takes the sum of payments and the sum of benefit payments as input.
        /// </summary>
        void Calculate(bool calculateIfInScheduledPayslip = false);
        void CalculateTopUpAmount(decimal sumOfPayments, decimal sumOfDspBenefitPayments, bool calculateIfInScheduledPayslip = false);
    }
}
