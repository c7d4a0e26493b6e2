namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Marks an entity whose addition to the context is announced after it is saved.
    /// </summary>
    public interface INotifyAfterAdded
    {
    }
}
