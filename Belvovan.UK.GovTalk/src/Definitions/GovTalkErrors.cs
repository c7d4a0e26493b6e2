/*
 * Error list that maps each repeated Error element to one item in its collection.
 */
using System.Collections.ObjectModel;

namespace Belvovan.UK.GovTalk.Definitions {
    public class GovTalkErrors : Structure {
        [Node(Type = NodeType.Element, Name = "Error")]
        public Collection<Error> ErrorCollection = new Collection<Error>();
    }
}
