/*
 * Describes one leaver's details: identity, address, birth and leaving dates, tax code at leaving,
 * cumulative and this-employment figures, and deceased and student loan flags. Nested parts are
 * created up front and the scalar values are nullable, so any that are unset stay null.
 */
using System;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Mov
{
    /// <summary>
    /// Sets P45Part1 as the default node name for this structure.
    /// </summary>
    [Structure(DefaultNodeName = "P45Part1")]
    public class P45Part1 : Structure
    {
        /// <summary>
        /// ValueIfTrue ties true to the text yes; IsStudentLoan below uses the same value, though
        /// it is an element rather than an attribute.
        /// </summary>
        [Node(Type = NodeType.Attribute, Name = "DeceasedIndicator", ValueIfTrue = "yes")]
        public bool? IsDeceased;
        [Node(Type = NodeType.Element, Name = "Name", IsRequired = true)]
        public Name Name = new Name();
        [Node(Type = NodeType.Element, Name = "Address")]
        public InternationalAddress Address = new InternationalAddress();
        [Node(Type = NodeType.Element, Name = "WorksNumber")]
        public string WorksNumber;
        [Node(Type = NodeType.Element, Name = "NINO")]
        public string Nino;
        [Node(Type = NodeType.Element, Name = "BirthDate", StringFormat = "yyyy-MM-dd")]
        public DateTime? BirthDate;
        [Node(Type = NodeType.Element, Name = "Gender")]
        public GenderType? Gender;
        [Node(Type = NodeType.Element, Name = "LeavingDate", StringFormat = "yyyy-MM-dd")]
        public DateTime? LeavingDate;
        [Node(Type = NodeType.Element, Name = "TaxCodeAtLeaving")]
        public TaxCode TaxCodeAtLeaving = new TaxCode();
        [Node(Type = NodeType.Element, Name = "CumulativeDetails")]
        public CumulativeDetails CumulativeDetails = new CumulativeDetails();
        [Node(Type = NodeType.Element, Name = "ThisEmployment")]
        public ThisEmployment ThisEmployment = new ThisEmployment();
        [Node(Type = NodeType.Element, Name = "StudentLoanIndicator", ValueIfTrue = "yes")]
        public bool? IsStudentLoan;
    }
}
