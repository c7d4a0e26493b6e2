/*
 * Holds one error entry from an error response, with RaisedBy and Type marked required and the
 * number, text and location optional.
 */
namespace Belvovan.UK.GovTalk.Definitions.ErrorResponse
{
    public class Error : Structure
    {
        [Node(Type = NodeType.Element, Name = "RaisedBy", IsRequired = true)]
        public string RaisedBy;
        [Node(Type = NodeType.Element, Name = "Number")]
        public int? Number;
        [Node(Type = NodeType.Element, Name = "Type", IsRequired = true)]
        public string Type;
        [Node(Type = NodeType.Element, Name = "Text")]
        public string Text;
        [Node(Type = NodeType.Element, Name = "Location")]
        public string Location;
    }
}
