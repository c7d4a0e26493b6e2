/*
 * Named earnings limits, Unliable first; PrimaryThreshold is listed before SecondaryThreshold
 * here.
 */
namespace Belvovan.UK.Payroll._2015
{
    public enum NationalInsuranceEarningsLimitType
    {
        Unliable,
        LowerEarningsLimit,
        PrimaryThreshold,
        SecondaryThreshold,
        UpperAccrualPoint,
        UpperEarningsLimit, 
        AboveUpperEarningsLimit
    }
}
