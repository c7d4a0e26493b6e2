/*
 * Agent details: an ID, a company name, and nested address and contact sections, which start as
 * empty instances rather than null.
 */
using System;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc
{
    public class Agent : Structure
    {
        [Node(Type = NodeType.Element, Name = "AgentID")]
        public string AgentID;
        [Node(Type = NodeType.Element, Name = "Company")]
        public string Company;
        [Node(Type = NodeType.Element, Name = "Address")]
        public InternationalAddress Address = new InternationalAddress();
        [Node(Type = NodeType.Element, Name = "Contact")]
        public Contact Contact = new Contact();
    }
}
