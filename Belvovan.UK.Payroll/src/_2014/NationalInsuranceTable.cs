/*
 * Eight table letters; A, as member zero, is the default.
 */
namespace Belvovan.UK.Payroll._2014
{
    public enum NationalInsuranceTable
    {
        A,
        B,
        C,
        D,
        E,
        J,
        L,
        X
    }
}
