/*
 * Models a P45 Part 3 record as Node-annotated fields: personal details, address, previous
 * employer, tax codes and cumulative figures. Nested structures are created on construction.
 * Dates, gender and flags are nullable, so an unset value stays distinct from a default one.
 */
namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Mov
{
    using System;
    
    public class P45Part3 : Structure
    {
        [Node(Type = NodeType.Element, Name = "Name", IsRequired = true)]
        public Name Name = new Name();

        [Node(Type = NodeType.Element, Name = "Address", IsRequired = true)]
        public InternationalAddress Address = new InternationalAddress();

        [Node(Type = NodeType.Element, Name = "PreviousEmployer", IsRequired = true)]
        public PreviousEmployer PreviousEmployer = new PreviousEmployer();

        [Node(Type = NodeType.Element, Name = "WorksNumber")]
        public string WorksNumber;

        [Node(Type = NodeType.Element, Name = "NINO")]
        public string Nino;

        /// <summary>
        /// The format is date-only, so the time of day is dropped: 1990-05-17 14:00 is written as
        /// 1990-05-17.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "BirthDate", StringFormat = "yyyy-MM-dd", IsRequired = true)]
        public DateTime? BirthDate;

        [Node(Type = NodeType.Element, Name = "Gender", IsRequired = true)]
        public GenderType? Gender;

        /// <summary>
        /// At most 35 characters are allowed for the title.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "JobTitle", MaxLength = 35)]
        public string JobTitle;

        [Node(Type = NodeType.Element, Name = "StartDate", StringFormat = "yyyy-MM-dd", IsRequired = true)]
        public DateTime? StartDate;

        /// <summary>
        /// ValueIfTrue writes true as the text yes.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "NoPayUntilApril", ValueIfTrue = "yes")]
        public bool? IsNoPayUntilApril;

        [Node(Type = NodeType.Element, Name = "P11Figure", StringFormat = "F02")]
        public decimal? P11Figure;

        /// <summary>
        /// Uses the same yes mapping as NoPayUntilApril.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "StudentLoanIndicator", ValueIfTrue = "yes")]
        public bool? IsStudentLoan;

        /// <summary>
        /// Separate TaxCode instances keep the code in use apart from the code at leaving, so
        /// changing one leaves the other untouched.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "TaxCodeInUse")]
        public TaxCode TaxCodeInUse = new TaxCode();

        [Node(Type = NodeType.Element, Name = "LeavingDate", StringFormat = "yyyy-MM-dd", IsRequired = true)]
        public DateTime? LeavingDate;

        /// <summary>
        /// Carries the pay and tax to date together with the period they cover.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "CumulativeDetails")]
        public CumulativeDetails CumulativeDetails = new CumulativeDetails();

        [Node(Type = NodeType.Element, Name = "TaxCodeAtLeaving", IsRequired = true)]
        public TaxCode TaxCodeAtLeaving = new TaxCode();
    }
}
