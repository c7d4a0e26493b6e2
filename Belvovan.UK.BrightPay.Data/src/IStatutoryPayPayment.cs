using System;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A statutory payment on a payslip (SSP, SMP, SPP, SAP, ShPP, SPBP, SNCP) for the days from
    /// StartDate to EndDate. Its amount is calculated unless overridden.
    /// </summary>
    public interface IStatutoryPayPayment : IPayslipItem, IEntity
    {
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        decimal Amount { get; set; }
        bool IsAmountOverridden { get; set; }
        string Description { get; set; }
        void Calculate(bool calculateIfInScheduledPayslip = false);
    }
}
