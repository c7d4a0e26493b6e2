using System;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Mov
{
    /// <summary>
    /// Starter notice for an employee without a form P45. Field order follows the element order of
    /// the filing.
    /// </summary>
    public class P46 : Structure
    {
        [Node(Type = NodeType.Attribute, Name = "Statement", IsRequired = true)]
        public P46Statement Statement;

        [Node(Type = NodeType.Element, Name = "Name", IsRequired = true)]
        public Name Name = new Name();

        [Node(Type = NodeType.Element, Name = "Address", IsRequired = true)]
        public InternationalAddress Address = new InternationalAddress();

        [Node(Type = NodeType.Element, Name = "WorksNumber")]
        public string WorksNumber;

        [Node(Type = NodeType.Element, Name = "NINO")]
        public string Nino;

        [Node(Type = NodeType.Element, Name = "BirthDate", StringFormat = "yyyy-MM-dd", IsRequired = true)]
        public DateTime? BirthDate;

        [Node(Type = NodeType.Element, Name = "Gender", IsRequired = true)]
        public GenderType? Gender;

        [Node(Type = NodeType.Element, Name = "JobTitle", MaxLength = 35)]
        public string JobTitle;

        [Node(Type = NodeType.Element, Name = "StartDate", StringFormat = "yyyy-MM-dd", IsRequired = true)]
        public DateTime? StartDate;

        [Node(Type = NodeType.Element, Name = "StudentLoanIndicator", ValueIfTrue = "yes")]
        public bool? IsStudentLoan;

        [Node(Type = NodeType.Element, Name = "TaxCodeInUse", IsRequired = true)]
        public TaxCode TaxCodeInUse = new TaxCode();
    }
}
