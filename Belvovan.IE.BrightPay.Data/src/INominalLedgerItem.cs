/*
 * An item exposing its NominalLedgerMapping as a read-only property.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public interface INominalLedgerItem
    {
        NominalLedgerMapping Mapping { get; }
    }
}
