namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Marks an entity whose changes stand once made: RevertAllChanges leaves it as it is.
    /// </summary>
    public interface IIrrevertable
    {
    }
}
