/*
 * Gives a display label for a PeriodType: TwelveMonth reads as "Year", FourWeek as "4-Week", and
 * any value not listed falls back to "Period". Passing toLower returns the label through ToLower,
 * which uses the current culture.
 */
namespace Belvovan.UK.Payroll._2015 {
  using System;

  public static class PeriodTypeExtensions {

    public static String AsString(this PeriodType value, bool toLower = false) {
      String res;
      if (value == PeriodType.Week) {
        res = "Week";
      }
      else if (value == PeriodType.Fortnight) {
        res = "Fortnight";
      }
      else if (value == PeriodType.FourWeek) {
        res = "4-Week";
      }
      else if (value == PeriodType.Month) {
        res = "Month";
      }
      else if (value == PeriodType.Quarter) {
        res = "Quarter";
      }
      else if (value == PeriodType.TwelveMonth) {
        res = "Year";
      }
      else {
        res = "Period";
      }
      if (toLower) {
        return res.ToLower();
      }
      return res;
    }

  }
}
