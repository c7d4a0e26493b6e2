/*
 * Names National Insurance earnings bands, with implicit values 0 to 5 in declared order.
 */
namespace Belvovan.UK.Workings
{
   public enum NationalInsuranceEarningsLimitType
   {
      Unliable,
      LowerEarningsLimit,
      PrimaryThreshold,
      SecondaryThreshold,
      UpperEarningsLimit,
      AboveUpperEarningsLimit,
   }
}
