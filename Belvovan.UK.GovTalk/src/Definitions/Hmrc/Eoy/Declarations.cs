/*
 * Declarations section of the end-of-year return: one yes-only answer and two due or not-due
 * answers, all declared required.
 */
using System;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    public class Declarations : Structure
    {
        [Node(Type = NodeType.Element, Name = "P14Declaration", IsRequired = true)]
        public YesType? P14Declaration;
        /// <summary>
        /// ValueConverters pairs each enum member with its written text, so AreDue is given as "are
        /// due" and AreNotDue as "are not due" rather than the member names.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "P38Adeclaration", IsRequired = true, ValueConverters = new object[] { new object[] { AreDueOrAreNotDue.AreDue, "are due" }, new object[] { AreDueOrAreNotDue.AreNotDue, "are not due" } })]
        public AreDueOrAreNotDue? P38Adeclaration;
        [Node(Type = NodeType.Element, Name = "P11Ddeclaration", IsRequired = true, ValueConverters = new object[] { new object[] { AreDueOrAreNotDue.AreDue, "are due" }, new object[] { AreDueOrAreNotDue.AreNotDue, "are not due" } })]
        public AreDueOrAreNotDue? P11Ddeclaration;
    }
}
