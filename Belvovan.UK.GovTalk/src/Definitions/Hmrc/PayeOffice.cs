/*
 * Identifies a PAYE office: a three-digit number such as 123 and a reference of at most ten
 * characters.
 */
using System;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc
{
    public class PayeOffice : Structure
    {
        [Node(Type = NodeType.Element, Name = "Number", Pattern = "[0-9]{3}", IsRequired = true)]
        public string Number;
        [Node(Type = NodeType.Element, Name = "Reference", MaxLength = 10, IsRequired = true)]
        public string Reference;
    }
}
