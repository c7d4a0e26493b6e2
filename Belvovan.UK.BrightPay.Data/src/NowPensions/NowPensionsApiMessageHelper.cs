/*
 * Wraps a generic web-service message in a typed wrapper for the pension API, picking the class
 * from the message's attributes. A message with an HTTP status code becomes a response wrapper;
 * otherwise its Type attribute selects one of six request wrappers.
 */
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data.NowPensions
{
    internal static class NowPensionsApiMessageHelper
    {
        internal static AeWebServiceMessageWrapper GetWrapper(AeWebServiceMessage message)
        {
            // Checked before Type, so a message carrying both attributes is wrapped as a response.
            if (message.HasAttribute("HttpStatusCode"))
            {
                return new NowPensionsApiResponse(message);
            }

            if (message.HasAttribute("Type"))
            {
                // Each supported type is compared in turn; the first match wins.
                NowPensionsMessageType type = (NowPensionsMessageType)message.GetAttribute("Type");

                if (type == NowPensionsMessageType.PostContributions)
                {
                    return new PostContributionsRequest(message);
                }
                else if (type == NowPensionsMessageType.GetPostContributionsStatus)
                {
                    return new GetPostContributionsStatusRequest(message);
                }
                else if (type == NowPensionsMessageType.GetEmployees)
                {
                    return new GetEmployeesRequest(message);
                }
                else if (type == NowPensionsMessageType.GetEmployer)
                {
                    return new GetEmployerRequest(message);
                }
                else if (type == NowPensionsMessageType.GetEmployers)
                {
                    return new GetEmployersRequest(message);
                }
                else if (type == NowPensionsMessageType.GetUser)
                {
                    return new GetUserRequest(message);
                }
            }

            // Reached when neither attribute is present or the Type matches none of the six listed
            // values.
            return null;
        }
    }
}
