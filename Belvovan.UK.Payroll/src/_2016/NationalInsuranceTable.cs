/*
 * Eight table letters, including H and M; A is the default.
 */
namespace Belvovan.UK.Payroll._2016
{
    public enum NationalInsuranceTable
    {
        A,
        B,
        C,
        H,
        J,
        M,
        X,
        Z
    }
}
