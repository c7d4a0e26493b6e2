/*
 * Named earnings limits without an UpperAccrualPoint; Unliable is the zero default.
 */
namespace Belvovan.UK.Payroll._2016
{
    public enum NationalInsuranceEarningsLimitType
    {
        Unliable,
        LowerEarningsLimit,
        PrimaryThreshold,
        SecondaryThreshold,
        UpperEarningsLimit, 
        AboveUpperEarningsLimit
    }
}
