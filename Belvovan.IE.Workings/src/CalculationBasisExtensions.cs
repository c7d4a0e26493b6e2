/*
 * Maps a CalculationBasis to a label: zero gives "Cumulative", PeriodOne "Week/Month 1", others
 * "Emergency", lower-cased through Assign when toLower is set.
 */
using System;



namespace Belvovan.IE.Workings
{
  public static class CalculationBasisExtensions
  {
    public static string AsString(this CalculationBasis value, bool toLower = false)
    {
      return
      (
        value == 0 ? "Cumulative" :
        value == CalculationBasis.PeriodOne ? "Week/Month 1" :
        "Emergency"
      )
      .Assign(retVal => toLower ? retVal.ToLower() : retVal);
    }
  }
}
