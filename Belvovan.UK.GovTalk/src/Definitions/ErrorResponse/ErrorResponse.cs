/*
 * Maps the ErrorResponse XML element onto fields: two attributes, an Application element, and any
 * number of Error elements. Structure's reflection reads and writes these fields.
 */
using System;
using System.Collections.ObjectModel;
using Belvovan.UK.GovTalk.Definitions;
using Belvovan.UK.GovTalk.Definitions.ErrorResponse;
using Belvovan.UK.GovTalk.Definitions.Hmrc;

namespace Belvovan.UK.GovTalk.Definitions.ErrorResponse {
	public class ErrorResponse : Structure {
		[Node(Type = NodeType.Attribute, Name = "SchemaVersion", IsRequired = true)]
		public string SchemaVersion;

		[Node(Type = NodeType.Attribute, Name = "xmlns", IsRequired = true)]
		public string Xmlns;

		[Node(Type = NodeType.Element, Name = "Application", IsRequired = true)]
		public Application Application = new Application();

		/// <summary>
		/// Each Error child element becomes one item. On write, every item gets its own Error
		/// element, and an empty collection writes none.
		/// </summary>
		[Node(Type = NodeType.Element, Name = "Error")]
		public Collection<Error> ErrorCollection = new Collection<Error>();
	}
}
