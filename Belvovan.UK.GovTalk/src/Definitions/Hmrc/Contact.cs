/*
 * Groups a contact's name with any number of email, telephone and fax entries; fax entries reuse
 * the Telephone type.
 */
using System.Collections.ObjectModel;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc
{
    public class Contact : Structure
    {
        [Node(Type = NodeType.Element, Name = "Name")]
        public Name Name = new Name();
        [Node(Type = NodeType.Element, Name = "Email")]
        public Collection<Email> EmailCollection = new Collection<Email>();
        [Node(Type = NodeType.Element, Name = "Telephone")]
        public Collection<Telephone> TelephoneCollection = new Collection<Telephone>();
        [Node(Type = NodeType.Element, Name = "Fax")]
        public Collection<Telephone> FaxCollection = new Collection<Telephone>();
    }
}
