/*
 * Returns the names of properties that are not to be reverted.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public interface IWithIrrevertableProperties
    {
        string[] GetIrrevertablePropertyNames();
    }
}
