/*
 * Four required earnings amounts, each written as an element with format F02. They are nullable,
 * so a value that was never set stays distinct from zero.
 */
namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy {
    public class Earn : Structure {
        [Node(Type = NodeType.Element, Name = "AtLEL", IsRequired = true, StringFormat = "F02")]
        public decimal? AtLel;

        [Node(Type = NodeType.Element, Name = "LELtoPT", IsRequired = true, StringFormat = "F02")]
        public decimal? LelToPt;

        [Node(Type = NodeType.Element, Name = "PTtoUAP", IsRequired = true, StringFormat = "F02")]
        public decimal? PtToUap;

        [Node(Type = NodeType.Element, Name = "UAPtoUEL", IsRequired = true, StringFormat = "F02")]
        public decimal? UapToUel;
    }
}
