/*
 * A period type, exposed only through its Name.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public interface IPeriodType
    {
        string Name { get; }
    }
}
