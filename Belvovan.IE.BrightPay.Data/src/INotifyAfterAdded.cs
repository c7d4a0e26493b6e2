namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Marks an entity whose addition to the context is announced to listeners (employees, employer-level lists).
    /// </summary>
    public interface INotifyAfterAdded
    {
    }
}
