/*
 * Twelve table letters; A is the zero default.
 */
namespace Belvovan.UK.Payroll._2015
{
    public enum NationalInsuranceTable
    {
        A,
        B,
        C,
        D,
        E,
        I,
        J,
        K,
        L,
        M,
        X,
        Z
    }
}
