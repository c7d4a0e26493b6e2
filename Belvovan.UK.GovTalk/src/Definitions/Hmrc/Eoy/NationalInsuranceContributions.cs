/*
 * National Insurance figures for one contribution table, whose letter is an attribute, with two
 * amounts and nested earnings.
 */
using System;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    public class NationalInsuranceContributions : Structure
    {
        /// <summary>
        /// The pattern is one letter from the listed set, so A or Z fits but I, M, P, U and Y do
        /// not.
        /// </summary>
        [Node(Type = NodeType.Attribute, Name = "Tab", IsRequired = true, Pattern = "[ABCDEFGHJKLNOQRSTVWXZ]")]
        public string Table;
        [Node(Type = NodeType.Element, Name = "Both", IsRequired = true, StringFormat = "F02")]
        public decimal? Both;
        [Node(Type = NodeType.Element, Name = "Emp", IsRequired = true, StringFormat = "F02")]
        public decimal? Emp;
        [Node(Type = NodeType.Element, Name = "Earn", IsRequired = true)]
        public Earn Earn = new Earn();
    }
}
