/*
 * Gives a display label for a CalculationBasis: "Cumulative", or "Week/Month 1" for every other
 * value, lowercased on request.
 */
namespace Belvovan.UK.Payroll._2014 {
  using System;

  public static class CalculationBasisExtensions {

    public static String AsString(this CalculationBasis value, bool toLower = false) {
      String res;
      if (value == CalculationBasis.Cumulative) {
        res = "Cumulative";
      }
      else {
        res = "Week/Month 1";
      }
      if (toLower) {
        return res.ToLower();
      }
      return res;
    }

  }
}
