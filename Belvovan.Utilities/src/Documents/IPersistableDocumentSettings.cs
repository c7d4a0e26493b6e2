using System.Collections.Generic;
using Belvovan.Utilities.Documents.Email;

namespace Belvovan.Utilities.Documents
{
	/// <summary>
	/// Page and email settings kept for one kind of document, with the recent recipients and
	/// message texts used with it.
	/// </summary>
	public interface IPersistableDocumentSettings
	{
		bool IsIgnorePageSettings { get; }

		double PrintPageWidth { get; }

		double PrintPageHeight { get; }

		double PrintLeftMargin { get; }

		double PrintTopMargin { get; }

		double PrintRightMargin { get; }

		double PrintBottomMargin { get; }

		string EmailReplyTo { get; set; }

		bool IsPasswordRequired { get; set; }

		string Password { get; set; }

		bool IsPasswordRemembered { get; }

		string EmailDomain { get; }

		string EmailDispatcherUrl { get; }

		string EmailDefaultBody { get; }

		string EmailSignature { get; }

		/// <summary>Returns true when the stored list changed.</summary>
		bool StoreRecentEmailRecipient(string address);

		/// <summary>Returns true when the stored list changed.</summary>
		bool StoreRecentEmailContent(string content);

		IEnumerable<RecentEmailRecipient> GetRecentEmailRecipients();

		List<RecentEmailContent> GetRecentEmailContents();

		void Save();
	}
}
