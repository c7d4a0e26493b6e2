namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A savings scheme is chosen for a journal line by its Guid, as rates and pension schemes are,
    /// so a new scheme gets one.
    /// </summary>
    public partial class SavingsScheme : IEntityWithGuid
    {
        public SavingsScheme()
        {
            _Guid = System.Guid.NewGuid().ToString();
        }
    }
}
