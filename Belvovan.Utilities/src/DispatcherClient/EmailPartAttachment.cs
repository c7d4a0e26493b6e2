using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvovan.Utilities.DispatcherClient
{
	/// <summary>
	/// A file attached to an email part. Content is base64 file data, or, with Convert set, the
	/// document content the service turns into a PDF of the page size and margins given (in
	/// device-independent pixels), protected by Password when one is given.
	/// </summary>
	public class EmailPartAttachment
	{
		public EmailPartAttachmentType Type { get; set; }

		public string Filename { get; set; }

		public string Password { get; set; }

		public string Content { get; set; }

		public bool Convert { get; set; }

		public double FlowDocumentPageWidth { get; set; }

		public double FlowDocumentPageHeight { get; set; }

		public double FlowDocumentLeftMargin { get; set; }

		public double FlowDocumentTopMargin { get; set; }

		public double FlowDocumentRightMargin { get; set; }

		public double FlowDocumentBottomMargin { get; set; }

		/// <summary>
		/// Content for a document built from one template: one page set per item.
		/// </summary>
		public static string GetFixedDocumentBuilderContent(string template, params Dictionary<string, object>[] items)
		{
			return GetFixedDocumentBuilderContent(items.Select(e => new Tuple<string, Dictionary<string, object>>(template, e)).ToArray());
		}

		/// <summary>
		/// Content for a document built from pages, each a template name with its data, written
		/// as a list of { Template, Data } in the CollectionUtilities form. Null pages are passed
		/// over.
		/// </summary>
		public static string GetFixedDocumentBuilderContent(params Tuple<string, Dictionary<string, object>>[] pages)
		{
			return CollectionUtilities.Serialise(pages
				.Where(e => e != null)
				.Select(e => new Dictionary<string, object> { { "Template", e.Item1 }, { "Data", e.Item2 } })
				.ToList());
		}
	}
}
