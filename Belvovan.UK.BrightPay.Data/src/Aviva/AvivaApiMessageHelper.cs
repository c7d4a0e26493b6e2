/*
 * Wraps a raw AeWebServiceMessage in a typed wrapper. Messages with an HttpStatusCode attribute
 * become responses, six Type values map to request wrappers, and anything else yields null.
 */
using System;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data.Aviva
{
    internal static class AvivaApiMessageHelper
    {
        internal static AeWebServiceMessageWrapper GetWrapper(AeWebServiceMessage message)
        {
            // This check runs first, so a message carrying both attributes is treated as a
            // response whatever its Type.
            if (message.HasAttribute("HttpStatusCode"))
                return new AvivaApiResponse(message);

            if (!message.HasAttribute("Type"))
                return null;

            // The attribute goes through int before the enum, so it must hold an integer value.
            var messageType = (AvivaMessageType)(int)message.GetAttribute("Type");

            if (messageType == AvivaMessageType.NewMembers)
                return new PostNewMembersRequest(message);
            if (messageType == AvivaMessageType.RetrieveNewMembersResponse)
                return new GetNewMembersResponseRequest(message);
            if (messageType == AvivaMessageType.MemberContributions)
                return new PostMemberContributionsRequest(message);
            if (messageType == AvivaMessageType.RetrieveMemberContributionsResponse)
                return new GetMemberContributionsResponseRequest(message);
            if (messageType == AvivaMessageType.PensionSchemeMembers)
                return new GetPensionSchemeMembersRequest(message);
            if (messageType == AvivaMessageType.GroupPensions)
                return new GetGroupPensionsRequest(message);

            // Unlisted Type values, like a missing Type, give null, which callers must handle.
            return null;
        }
    }
}
