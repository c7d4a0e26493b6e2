/*
 * Amended P35 return with exactly the fields of P35 and no members added.
 */
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    public class P35Amended : P35
    {
    }
}
