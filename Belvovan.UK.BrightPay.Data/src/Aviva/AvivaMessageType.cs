/*
 * Lists six message kinds numbered one to six, so the default zero matches no member.
 */
namespace Belvovan.UK.BrightPay.Data.Aviva
{
    public enum AvivaMessageType
    {
        NewMembers = 1,
        RetrieveNewMembersResponse = 2,
        MemberContributions = 3,
        RetrieveMemberContributionsResponse = 4,
        PensionSchemeMembers = 5,
        GroupPensions = 6,
    }
}
