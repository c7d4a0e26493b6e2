/*
 * Statement letters A, B or C for P46 forms and their expatriate variant.
 */
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Mov
{
    public enum P46Statement
    {
        A,
        B,
        C
    }

    public enum P46ExpatStatement
    {
        A,
        B,
        C
    }
}
