/*
 * Target details, with each repeated Organisation element mapped to one collection item.
 */
using System.Collections.ObjectModel;

namespace Belvovan.UK.GovTalk.Definitions {
    public class TargetDetails : Structure {
        [Node(Type = NodeType.Element, Name = "Organisation")]
        public Collection<Organisation> OrganisationCollection = new Collection<Organisation>();
    }
}
