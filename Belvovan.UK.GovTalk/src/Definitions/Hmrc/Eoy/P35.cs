/*
 * Top of the P35 end-of-year return, joining employer details, checklist, declarations and
 * summary, each created empty, after an optional cessation date.
 */
using System;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    public class P35 : Structure
    {
        /// <summary>
        /// The yyyy-MM-dd format gives a four-digit year, two-digit month and two-digit day joined
        /// by hyphens, with no time part.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "CessationDate", StringFormat = "yyyy-MM-dd")]
        public DateTime? CessationDate;
        [Node(Type = NodeType.Element, Name = "EmployerDetails", IsRequired = true)]
        public EmployerDetails EmployerDetails = new EmployerDetails();
        [Node(Type = NodeType.Element, Name = "CheckList", IsRequired = true)]
        public CheckList CheckList = new CheckList();
        [Node(Type = NodeType.Element, Name = "Declarations", IsRequired = true)]
        public Declarations Declarations = new Declarations();
        [Node(Type = NodeType.Element, Name = "Summary", IsRequired = true)]
        public Summary Summary = new Summary();
    }
}
