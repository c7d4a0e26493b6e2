/*
 * Describes a pensioner notification as a Structure: personal details, address, dates, annual
 * pension, tax codes and optional history. Dates use a fixed yyyy-MM-dd format for both writing
 * and reading. The nested parts appear only when one of their fields is set.
 */
using System;
using Belvovan.UK.GovTalk.Definitions.Hmrc.Mov;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Mov {
	public class PensionNotification : Structure {
		[Node(Type = NodeType.Element, Name = "Name", IsRequired = true)]
		public Name Name = new Name();

		[Node(Type = NodeType.Element, Name = "WorksNumber")]
		public string WorksNumber;

		[Node(Type = NodeType.Element, Name = "NINO")]
		public string Nino;

		/// <summary>
		/// A birth date of 5 March 1970 is written as 1970-03-05. Reading uses ParseExact with the
		/// same format, so text in any other layout throws.
		/// </summary>
		[Node(Type = NodeType.Element, Name = "BirthDate", StringFormat = "yyyy-MM-dd", IsRequired = true)]
		public DateTime? BirthDate;

		[Node(Type = NodeType.Element, Name = "Gender", IsRequired = true)]
		public GenderType? Gender;

		[Node(Type = NodeType.Element, Name = "Address", IsRequired = true)]
		public InternationalAddress Address = new InternationalAddress();

		[Node(Type = NodeType.Element, Name = "JobTitle", MaxLength = 35)]
		public string JobTitle;

		[Node(Type = NodeType.Element, Name = "StartDate", StringFormat = "yyyy-MM-dd", IsRequired = true)]
		public DateTime? StartDate;

		[Node(Type = NodeType.Element, Name = "LeavingDate", StringFormat = "yyyy-MM-dd")]
		public DateTime? LeavingDate;

		/// <summary>
		/// F02 gives two decimal places, e.g. 9000 is written as 9000.00.
		/// </summary>
		[Node(Type = NodeType.Element, Name = "AnnualPension", StringFormat = "F02", IsRequired = true)]
		public decimal? AnnualPension;

		/// <summary>
		/// The instance always exists but is written only when it holds a value. An empty TaxCode
		/// produces no TaxCodeAtLeaving element.
		/// </summary>
		[Node(Type = NodeType.Element, Name = "TaxCodeAtLeaving")]
		public TaxCode TaxCodeAtLeaving = new TaxCode();

		[Node(Type = NodeType.Element, Name = "TaxCodeInUse", IsRequired = true)]
		public TaxCode TaxCodeInUse = new TaxCode();

		/// <summary>
		/// True writes the element with the text yes. False writes no element, because no
		/// ValueIfFalse is set.
		/// </summary>
		[Node(Type = NodeType.Element, Name = "RecentlyBereavedIndicator", ValueIfTrue = "yes")]
		public bool? IsRecentlyBereaved;

		[Node(Type = NodeType.Element, Name = "CumulativeDetails")]
		public CumulativeDetails CumulativeDetails = new CumulativeDetails();

		[Node(Type = NodeType.Element, Name = "PreviousEmployer")]
		public PreviousEmployer PreviousEmployer = new PreviousEmployer();
	}
}
