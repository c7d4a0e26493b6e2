/*
 * Defines the P46 expatriate record as a Structure whose fields each carry a Node attribute giving
 * the XML name, whether it is an attribute or element, and limits such as required, maximum length
 * or date format.
 */
using System;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Mov
{
    public class P46Expat : Structure
    {
        //Attributes

        [Node(Type = NodeType.Attribute, Name = "Statement", IsRequired = true)]
        public P46ExpatStatement Statement;

        //Elements

        [Node(Type = NodeType.Element, Name = "EEAOrCommonwealthCitizen", ValueIfTrue = "yes")]
        public bool? IsEeaOrCommonwealthCitizen;

        [Node(Type = NodeType.Element, Name = "WorksNumber")]
        public string WorksNumber;

        [Node(Type = NodeType.Element, Name = "NINO")]
        public string Nino;

        /// <summary>
        /// Both dates are nullable yet marked required, so an unset date stays null rather than
        /// DateTime.MinValue.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "BirthDate", StringFormat = "yyyy-MM-dd", IsRequired = true)]
        public DateTime? BirthDate;

        [Node(Type = NodeType.Element, Name = "Gender", IsRequired = true)]
        public GenderType? Gender;

        [Node(Type = NodeType.Element, Name = "JobTitle", MaxLength = 35)]
        public string JobTitle;

        [Node(Type = NodeType.Element, Name = "StartDate", StringFormat = "yyyy-MM-dd", IsRequired = true)]
        public DateTime? StartDate;

        [Node(Type = NodeType.Element, Name = "EPM6Scheme", ValueIfTrue = "yes")]
        public bool? IsEpm6Scheme;

        [Node(Type = NodeType.Element, Name = "StudentLoanIndicator", ValueIfTrue = "yes")]
        public bool? IsStudentLoan;
  
        /// <summary>
        /// The nested parts start as empty instances, so callers can set their fields without
        /// creating them first.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "Name", IsRequired = true)]
        public Name Name = new Name();

        [Node(Type = NodeType.Element, Name = "Address", IsRequired = true)]
        public InternationalAddress Address = new InternationalAddress();

        [Node(Type = NodeType.Element, Name = "TaxCodeInUse", IsRequired = true)]
        public TaxCode TaxCodeInUse = new TaxCode();
    }
}
