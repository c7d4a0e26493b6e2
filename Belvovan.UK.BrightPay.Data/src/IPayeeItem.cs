namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// An item that belongs to a payee (employee or subcontractor): its payslips, rates and
    /// department associations. A payee announces them through ItemAdded and ItemRemoved.
    /// </summary>
    public interface IPayeeItem : IEntity
    {
    }
}
