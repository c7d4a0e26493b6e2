/*
 * Holds an address of up to four lines plus an optional post code and country.
 */
namespace Belvovan.UK.GovTalk.Definitions.Hmrc
{
    public class InternationalAddress : Structure
    {
        /// <summary>
        /// All four lines share the element name Line; only the first two are marked required.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "Line", IsRequired = true)]
        public string Line1;
        [Node(Type = NodeType.Element, Name = "Line", IsRequired = true)]
        public string Line2;
        [Node(Type = NodeType.Element, Name = "Line")]
        public string Line3;
        [Node(Type = NodeType.Element, Name = "Line")]
        public string Line4;
        [Node(Type = NodeType.Element, Name = "PostCode")]
        public string PostCode;
        [Node(Type = NodeType.Element, Name = "Country")]
        public string Country;
    }
}
