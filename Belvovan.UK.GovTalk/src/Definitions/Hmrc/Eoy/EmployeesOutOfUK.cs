/*
 * The yes/no answer is the element's own text, and the optional IsIncluded flag is an attribute.
 */
namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy {
    public class EmployeesOutOfUK : Structure {
        [Node(Type = NodeType.Text, IsRequired = true)]
        public YesNoType? Value;

        [Node(Type = NodeType.Attribute, Name = "IsIncluded")]
        public YesNoType? IsIncluded;
    }
}
