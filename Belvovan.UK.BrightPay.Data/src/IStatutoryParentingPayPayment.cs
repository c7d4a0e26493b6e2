namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A statutory payment made for a parenting leave. ParentingLeave is read-only here; the
    /// amount can be overridden and its description set.
    /// </summary>
    public interface IStatutoryParentingPayPayment : IEntity
    {
        IParentingLeave ParentingLeave { get; }
        Payslip Payslip { get; set; }
        bool IsAmountOverridden { get; set; }
        string Description { get; set; }
        string Type { get; }
    }
}
