/*
 * Value type holding one tax band's lower and upper limits and its rate.
 */
namespace Belvovan.UK.Payroll._2015 {

  public struct TaxBand {

    public decimal LowerLimit { get; set; }

    public decimal UpperLimit { get; set; }

    public decimal Rate { get; set; }

  }

}
