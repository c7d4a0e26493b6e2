using System.Collections.Generic;
using System.Net.Mail;

namespace Belvovan.Utilities.DispatcherClient
{
	/// <summary>
	/// One email for the dispatch service to send: sent from DomainUser at Domain, with replies to
	/// ReplyTo.
	/// </summary>
	public class EmailPart
	{
		public string Domain { get; set; }

		public string DomainUser { get; set; }

		public string ReplyTo { get; set; }

		public string Subject { get; set; }

		public string Body { get; set; }

		public bool IsBodyHtml { get; set; }

		public List<MailAddress> To { get; } = new List<MailAddress>();

		public List<MailAddress> Cc { get; } = new List<MailAddress>();

		public List<EmailPartAttachment> Attachments { get; } = new List<EmailPartAttachment>();
	}
}
