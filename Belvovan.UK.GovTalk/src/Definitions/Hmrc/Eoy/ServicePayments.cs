/*
 * Holds a required yes-or-no value as text, with an optional yes-or-no IsIncluded attribute.
 */
namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    public class ServicePayments : Structure
    {
        [Node(Type = NodeType.Text, IsRequired = true)]
        public YesNoType? Value;
        [Node(Type = NodeType.Attribute, Name = "IsIncluded")]
        public YesNoType? IsIncluded;
    }
}
