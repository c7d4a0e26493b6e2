/*
 * Six message kinds numbered one to six; zero, the default, matches none.
 */
namespace Belvovan.UK.BrightPay.Data.ThePeoplesPension
{
    public enum ThePeoplesPensionMessageType
    {
        GetAccounts = 1,
        GetAccount = 2,
        GetAccountOptOpts = 3,
        PostContributions = 4,
        GetPostContributionsStatus = 5,
        GetPostContributionsErrors = 6
    }
}
