/*
 * Declares basic GovTalk envelope parts as Structure subclasses. Each public field's NodeAttribute
 * decides whether it maps to an element, an attribute or the node's own text. Nested parts start
 * out as new instances, so reading can fill them in place.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Belvovan.UK.GovTalk.Definitions.ErrorResponse;

namespace Belvovan.UK.GovTalk.Definitions {
	public class ID : Structure {
		/// <summary>
		/// Written as the text content of the enclosing element, next to the Type attribute.
		/// </summary>
		[Node(Type = NodeType.Text, IsRequired = true)]
		public string Value;

		[Node(Type = NodeType.Attribute, Name = "Type", IsRequired = true)]
		public string Type;
	}

	public class Error : Structure {
		[Node(Type = NodeType.Element, Name = "RaisedBy", IsRequired = true)]
		public string RaisedBy;

		[Node(Type = NodeType.Element, Name = "Number")]
		public int? Number;

		/// <summary>
		/// Read back by matching the element text against the ErrorType member names, and written
		/// as the member name.
		/// </summary>
		[Node(Type = NodeType.Element, Name = "Type", IsRequired = true)]
		public ErrorType? Type;

		[Node(Type = NodeType.Element, Name = "Text")]
		public string Text;

		[Node(Type = NodeType.Element, Name = "Location")]
		public string Location;
	}

	public class Channel : Structure {
		[Node(Type = NodeType.Element, Name = "URI")]
		public string URI;

		[Node(Type = NodeType.Element, Name = "Name")]
		public string Name;

		[Node(Type = NodeType.Element, Name = "Product")]
		public string Product;

		[Node(Type = NodeType.Element, Name = "Version")]
		public string Version;
	}

	public class GovTalkDetails : Structure {
		[Node(Type = NodeType.Element, Name = "Keys", IncludeIfNull = true)]
		public Keys Keys = new Keys();

		[Node(Type = NodeType.Element, Name = "TargetDetails")]
		public TargetDetails TargetDetails = new TargetDetails();

		[Node(Type = NodeType.Element, Name = "GatewayValidation")]
		public GatewayValidation GatewayValidation = new GatewayValidation();

		[Node(Type = NodeType.Element, Name = "ChannelRouting")]
		public ChannelRouting ChannelRouting = new ChannelRouting();

		[Node(Type = NodeType.Element, Name = "GovTalkErrors")]
		public GovTalkErrors GovTalkErrors = new GovTalkErrors();

		/// <summary>
		/// Written as a single GatewayAdditions wrapper, with each item named by its class's
		/// StructureAttribute. On read, only children named ErrorResponse are kept, as
		/// ErrorResponse objects.
		/// </summary>
		[Node(Type = NodeType.Element, Name = "GatewayAdditions")]
		public Collection<Structure> GatewayAdditions = new Collection<Structure>();
	}
}
