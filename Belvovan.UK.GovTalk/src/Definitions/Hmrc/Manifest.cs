/*
 * Wraps a single required Contains element, created empty up front.
 */
namespace Belvovan.UK.GovTalk.Definitions.Hmrc
{
    public class Manifest : Structure
    {
        [Node(Type = NodeType.Element, Name = "Contains", IsRequired = true)]
        public Contains Contains = new Contains();
    }
}
