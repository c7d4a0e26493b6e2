/*
 * Pay and tax split between the previous employment and this one, both nested sections created
 * empty and declared required.
 */
using System;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    public class PayAndTax : Structure
    {
        [Node(Type = NodeType.Element, Name = "PrevEmp", IsRequired = true)]
        public PrevEmp PrevEmp = new PrevEmp();
        [Node(Type = NodeType.Element, Name = "ThisEmp", IsRequired = true)]
        public ThisEmp ThisEmp = new ThisEmp();
    }
}
