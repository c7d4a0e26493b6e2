namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Marks an entity whose deletion from the context is announced to listeners (employees, employer-level lists).
    /// </summary>
    public interface INotifyAfterDeleted
    {
    }
}
