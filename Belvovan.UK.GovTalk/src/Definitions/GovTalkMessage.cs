using System.Collections.ObjectModel;

namespace Belvovan.UK.GovTalk.Definitions {
    /// <summary>
    /// Root of the GovTalk envelope. The Body holds the payload structures (IRenvelope) under
    /// their StructureAttribute names; when a reply is read, only ErrorResponse children are kept.
    /// </summary>
    [Structure(DefaultNodeName = "GovTalkMessage")]
    public class GovTalkMessage : Structure {
        [Node(Type = NodeType.Attribute, Name = "xmlns", IsRequired = true)]
        public string Xmlns = "http://www.govtalk.gov.uk/CM/envelope";

        [Node(Type = NodeType.Element, Name = "EnvelopeVersion", IsRequired = true)]
        public string EnvelopeVersion = "2.0";

        [Node(Type = NodeType.Element, Name = "Header", IsRequired = true)]
        public Header Header = new Header();

        [Node(Type = NodeType.Element, Name = "GovTalkDetails", IsRequired = true)]
        public GovTalkDetails GovTalkDetails = new GovTalkDetails();

        [Node(Type = NodeType.Element, Name = "Body")]
        public Collection<Structure> Body = new Collection<Structure>();
    }
}
