/*
 * End point text for responses with an optional PollInterval attribute, which PollMessage reads to
 * set its polling interval.
 */
using System;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions
{
    public class ResponseEndPoint : Structure
    {
        [Node(Type = NodeType.Text)]
        public string Value;
        [Node(Type = NodeType.Attribute, Name = "PollInterval")]
        public int? PollInterval;
    }
}
