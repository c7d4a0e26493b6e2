/*
 * Selects a tax band set: Standard, Scotland or Cymru.
 */
namespace Belvovan.UK.Workings {
    public enum TaxBandType {
        Standard,
        Scotland,
        Cymru,
    }
}
