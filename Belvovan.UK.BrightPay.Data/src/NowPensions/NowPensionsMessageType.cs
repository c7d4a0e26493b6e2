/*
 * Six message kinds numbered one to six; default zero matches none.
 */
namespace Belvovan.UK.BrightPay.Data.NowPensions
{
    public enum NowPensionsMessageType
    {
        PostContributions = 1,
        GetPostContributionsStatus = 2,
        GetEmployees = 3,
        GetEmployer = 4,
        GetEmployers = 5,
        GetUser = 6
    }
}
