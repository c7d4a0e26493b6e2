/*
 * Named earnings limits from Unliable upward; SecondaryThreshold is listed before PrimaryThreshold
 * here.
 */
namespace Belvovan.UK.Payroll._2014
{
    public enum NationalInsuranceEarningsLimitType
    {
        Unliable,
        LowerEarningsLimit,
        SecondaryThreshold,
        PrimaryThreshold,
        UpperAccrualPoint,
        UpperEarningsLimit, 
        AboveUpperEarningsLimit
    }
}
