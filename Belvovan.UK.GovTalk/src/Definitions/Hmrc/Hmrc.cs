/*
 * Defines shared HMRC parts used by the end-of-year and movement messages: office, contact,
 * telephone, tax code and period number. The Structure base writes and reads these through
 * NodeAttribute on each field. Nested parts start as new, empty instances and appear in the output
 * only once one of their fields holds a value.
 */
using System;
using System.Collections.ObjectModel;
using Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy;
using Belvovan.UK.GovTalk.Definitions.Hmrc.Mov;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc {
	public class PreviousEmployer : Structure {
		[Node(Type = NodeType.Element, Name = "HMRCOfficeDetails", IsRequired = true)]
		public PayeOffice HmrcOfficeDetails = new PayeOffice();
	}

	public class Contains : Structure {
		/// <summary>
		/// No wrapper element is added. Each Reference item becomes its own Reference element
		/// directly under Contains.
		/// </summary>
		[Node(Type = NodeType.Element, Name = "Reference", IsRequired = true)]
		public Collection<Reference> ReferenceCollection = new Collection<Reference>();
	}

	public class Telephone : Structure {
		[Node(Type = NodeType.Element, Name = "Number", IsRequired = true, MaxLength = 35, Pattern = "[0-9\\(\\)\\-\\s]")]
		public string Number;

		[Node(Type = NodeType.Element, Name = "Extension", Pattern = "[0-9]{1,6}")]
		public string Extension;

		[Node(Type = NodeType.Attribute, Name = "Type")]
		public WorkHomeType? WorkHomeType;

		[Node(Type = NodeType.Attribute, Name = "Mobile")]
		public YesNoType? Mobile;

		[Node(Type = NodeType.Attribute, Name = "Preferred")]
		public YesNoType? Preferred;
	}

	public class Principal : Structure {
		[Node(Type = NodeType.Element, Name = "Contact")]
		public Contact Contact = new Contact();
	}

	public class TaxCode : Structure {
		[Node(Type = NodeType.Text)]
		public string Value;

		/// <summary>
		/// True writes SVR="S", and false or null writes no attribute. On read, any non-empty
		/// attribute text sets true.
		/// </summary>
		[Node(Type = NodeType.Attribute, Name = "SVR", ValueIfTrue = "S")]
		public bool? IsScottishVariableRate;

		/// <summary>
		/// True writes the attribute value X. When reading, an absent attribute leaves the field
		/// unchanged.
		/// </summary>
		[Node(Type = NodeType.Attribute, Name = "Week1Month1Indicator", ValueIfTrue = "X")]
		public bool? IsWeek1Month1;
	}

	public class WeekOrMonthNumber : Structure {
		/// <summary>
		/// The format pads to two digits, e.g. 7 is written as 07. Reading parses the text back
		/// with int.Parse.
		/// </summary>
		[Node(Type = NodeType.Text, StringFormat = "00")]
		public int? Value;

		[Node(Type = NodeType.Attribute, Name = "Type")]
		public WeekOrMonthNumberType? Type;
	}
}
