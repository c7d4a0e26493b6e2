/*
 * Root IRenvelope element shared by both HMRC message kinds. It has a required xmlns attribute and
 * IRheader, and optional InYearMovements and EndOfYearReturn sections, all created up front.
 */
namespace Belvovan.UK.GovTalk.Definitions.Hmrc
{
    using Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy;
    using Belvovan.UK.GovTalk.Definitions.Hmrc.Mov;

    [Structure(DefaultNodeName = "IRenvelope")]
    public class IRenvelope : Structure
    {
        /// <summary>
        /// Each message subclass constructor sets this to the schema namespace for its message
        /// class.
        /// </summary>
        [Node(Type = NodeType.Attribute, Name = "xmlns", IsRequired = true)]
        public string Xmlns;

        [Node(Type = NodeType.Element, Name = "IRheader", IsRequired = true)]
        public IRheader IRheader = new IRheader();

        [Node(Type = NodeType.Element, Name = "InYearMovements", IsRequired = false)]
        public InYearMovements InYearMovements = new InYearMovements();

        [Node(Type = NodeType.Element, Name = "EndOfYearReturn", IsRequired = false)]
        public EndOfYearReturn EndOfYearReturn = new EndOfYearReturn();
    }
}
