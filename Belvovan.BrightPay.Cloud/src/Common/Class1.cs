/*
 * Declares one empty public class, with no members, in the Common namespace.
 */
namespace Belvovan.BrightPay.Cloud.Common
{
    public class Class1
    {
    }
}
