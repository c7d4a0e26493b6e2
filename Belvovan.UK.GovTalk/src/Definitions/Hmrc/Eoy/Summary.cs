/*
 * End-of-year summary made of three required child elements: NIC, PAYE and CombinedAmounts. Each
 * starts as an empty instance, so callers can fill in its fields without creating it first.
 */
namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy {
    public class Summary : Structure {
        [Node(Type = NodeType.Element, Name = "NIC", IsRequired = true)]
        public P35NationalInsuranceContributions NationalInsuranceContributions = new P35NationalInsuranceContributions();

        [Node(Type = NodeType.Element, Name = "PAYE", IsRequired = true)]
        public Paye Paye = new Paye();

        [Node(Type = NodeType.Element, Name = "CombinedAmounts", IsRequired = true)]
        public CombinedAmounts CombinedAmounts = new CombinedAmounts();
    }
}
