/*
 * Models the body of an end-of-year return as fields mapped to named XML elements through Node
 * attributes. Scalar values are nullable, so an unset count stays distinct from zero. Child
 * structures and collections are created at construction, so callers can fill them without null
 * checks.
 */
namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    using System;
    using System.Collections.ObjectModel;

    public class EndOfYearReturn : Structure
    {
        [Node(Type = NodeType.Element, Name = "ReturnType")]
        public ReturnType? ReturnType;

        [Node(Type = NodeType.Element, Name = "SubmissionType")]
        public SubmissionType? SubmissionType;

        [Node(Type = NodeType.Element, Name = "P14Count")]
        public int? P14Count;

        /// <summary>
        /// The pattern admits one to three digits, so its text form runs from 0 to 999.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "NumberOfParts", Pattern = "[0-9][0-9]?[0-9]?")]
        public int? NumberOfParts;

        [Node(Type = NodeType.Element, Name = "UniqueID", MaxLength = 12)]
        public string UniqueID;

        [Node(Type = NodeType.Element, Name = "CompressedPart")]
        public CompressedPart CompressedPart = new CompressedPart();

        [Node(Type = NodeType.Element, Name = "P35")]
        public P35 P35 = new P35();

        [Node(Type = NodeType.Element, Name = "P35Amended")]
        public P35Amended P35Amended = new P35Amended();

        /// <summary>
        /// Holds one entry per P14 element. P14Count is set on its own and is not derived from this
        /// collection in this class.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "P14")]
        public Collection<P14> P14Collection = new Collection<P14>();

        [Node(Type = NodeType.Element, Name = "P14Amended")]
        public Collection<P14Amended> P14AmendedCollection = new Collection<P14Amended>();        

        [Node(Type = NodeType.Element, Name = "PartTotals")]
        public PartTotals PartTotals = new PartTotals();

        [Node(Type = NodeType.Element, Name = "PartTotalsAmended")]
        public PartTotalsAmended PartTotalsAmended = new PartTotalsAmended();
    }
}
