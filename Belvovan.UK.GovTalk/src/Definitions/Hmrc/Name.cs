/*
 * Holds a person's name with length limits: the title up to 4 characters, the other parts up to
 * 35.
 */
namespace Belvovan.UK.GovTalk.Definitions.Hmrc
{
    public class Name : Structure
    {
        [Node(Type = NodeType.Element, Name = "Ttl", MaxLength = 4)]
        public string Title;
        /// <summary>
        /// Forename and MiddleName share the element name Fore; only Forename is marked required.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "Fore", IsRequired = true, MaxLength = 35)]
        public string Forename;
        [Node(Type = NodeType.Element, Name = "Fore", MaxLength = 35)]
        public string MiddleName;
        [Node(Type = NodeType.Element, Name = "Sur", IsRequired = true, MaxLength = 35)]
        public string Surname;
    }
}
