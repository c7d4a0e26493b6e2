/*
 * Value type holding one band's lower and upper limits and rate.
 */
namespace Belvovan.UK.Payroll._2014
{
    public struct TaxBand
    {
        public decimal LowerLimit { get; set; }

        public decimal UpperLimit { get; set; }

        public decimal Rate { get; set; }
    }
}
