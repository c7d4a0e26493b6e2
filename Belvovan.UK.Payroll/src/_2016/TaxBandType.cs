/*
 * Band set types: Standard, the zero default, or ScottishVariableRate.
 */
namespace Belvovan.UK.Payroll._2016
{
    public enum TaxBandType
    {
        Standard,
        ScottishVariableRate
    }
}
