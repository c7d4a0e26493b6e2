/*
 * Uses the same fields as P14 for an amended record and adds none of its own.
 */
namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    public class P14Amended : P14
    {
    }
}
