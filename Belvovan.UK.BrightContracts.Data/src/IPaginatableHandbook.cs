/*
 * Read-only view of the settings needed to lay a handbook out across pages: the employer's names,
 * whether there is a cover page and whether the header and footer appear on it, the header and
 * footer text with their alignment and visibility ids, the first page number, and the body font.
 */
namespace Belvovan.UK.BrightContracts.Data
{
	public interface IPaginatableHandbook
	{
		string EmployerName { get; }
		string EmployerTradeName { get; }

		bool IsCoverPageIncluded { get; }

		bool IsHeaderOnCoverPage { get; }
		bool IsFooterOnCoverPage { get; }

		string Header { get; }
		long HeaderHorizontalAlignmentId { get; }
		long HeaderVisibilityId { get; }

		string Footer { get; }
		long FooterHorizontalAlignmentId { get; }
		long FooterVisibilityId { get; }

		long StartPageNumber { get; }

		string BodyFontFamilyName { get; }
		string BodyFontStyle { get; }
		string BodyFontWeight { get; }
		string BodyFontStretch { get; }
		long BodyFontSize { get; }
	}
}
