/*
 * Sender credentials: an optional certificate, an e-mail address and ID authentication, the last
 * created as an empty instance.
 */
using System;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions
{
    public class SenderDetails : Structure
    {
        /// <summary>
        /// A certificate must be base64: letters, digits, "+" and "/", with optional "=" padding.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "X509Certificate", Pattern = "[A-Za-z0-9+/]+={0,2}")]
        public string X509Certificate;
        /// <summary>
        /// The pattern allows 1 to 64 letters, digits, dots, hyphens or underscores on each side of
        /// @, and MaxLength 129 equals 64 + 1 + 64.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "EmailAddress", Pattern = "[A-Za-z0-9\\.\\-_]{1,64}@[A-Za-z0-9\\.\\-_]{1,64}", MaxLength = 129)]
        public string EmailAddress;
        [Node(Type = NodeType.Element, Name = "IDAuthentication")]
        public IDAuthentication IDAuthentication = new IDAuthentication();
    }
}
