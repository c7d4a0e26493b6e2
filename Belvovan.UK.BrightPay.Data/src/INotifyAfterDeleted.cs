namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Marks an entity whose deletion from the context is announced after it is saved.
    /// </summary>
    public interface INotifyAfterDeleted
    {
    }
}
