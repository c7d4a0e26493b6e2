/*
 * A single key: its value as element text and a required Type attribute naming it.
 */
using System;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions
{
    public class Key : Structure
    {
        [Node(Type = NodeType.Text)]
        public string Value;
        [Node(Type = NodeType.Attribute, Name = "Type", IsRequired = true)]
        public string Type;
    }
}
