/*
 * Holds a required IRmark text value with an optional Type attribute.
 */
namespace Belvovan.UK.GovTalk.Definitions.Hmrc
{
    public class IRmark : Structure
    {
        [Node(Type = NodeType.Text, IsRequired = true)]
        public string Value;
        [Node(Type = NodeType.Attribute, Name = "Type")]
        public IRmarkType? Type;
    }
}
