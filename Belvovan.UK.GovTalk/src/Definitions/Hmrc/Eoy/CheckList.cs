/*
 * Checklist section of the end-of-year return: three yes/no answers and three nested sections, all
 * declared required. The yes/no fields are nullable and start null, while the nested sections
 * start as new empty instances, so a fresh CheckList has its child objects but no answers.
 */
using System;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    public class CheckList : Structure
    {
        [Node(Type = NodeType.Element, Name = "CompletedEndOfYearSummary", IsRequired = true)]
        public YesNoType? CompletedEndOfYearSummary;
        [Node(Type = NodeType.Element, Name = "FreeOfTaxPayments", IsRequired = true)]
        public YesNoType? FreeOfTaxPayments;
        [Node(Type = NodeType.Element, Name = "ExpensesOrBenefits", IsRequired = true)]
        public YesNoType? ExpensesOrBenefits;
        [Node(Type = NodeType.Element, Name = "EmployeesOutOfUK", IsRequired = true)]
        public EmployeesOutOfUK EmployeesOutOfUK = new EmployeesOutOfUK();
        [Node(Type = NodeType.Element, Name = "EmployeesPayToThirdParty", IsRequired = true)]
        public EmployeesPayToThirdParty EmployeesPayToThirdParty = new EmployeesPayToThirdParty();
        [Node(Type = NodeType.Element, Name = "ServicePayments", IsRequired = true)]
        public ServicePayments ServicePayments = new ServicePayments();
    }
}
