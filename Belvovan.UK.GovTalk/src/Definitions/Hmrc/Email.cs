/*
 * An e-mail address held as element text of at most 254 characters, with optional nullable Type
 * (work or home) and Preferred attributes.
 */
using System;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc
{
    public class Email : Structure
    {
        [Node(Type = NodeType.Text, IsRequired = true, MaxLength = 254, Pattern = "[^@'<>\"]+@[^@'<>\"]+")]
        public string Value;
        [Node(Type = NodeType.Attribute, Name = "Type")]
        public WorkHomeType? WorkHomeType;
        [Node(Type = NodeType.Attribute, Name = "Preferred")]
        public YesNoType? Preferred;
    }
}
