/*
 * Defines end-of-year return parts for employer details, PAYE totals and the third-party pay flag.
 * Structure's reflection turns their NodeAttribute settings into XML.
 */
using System;
using Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy {
	public class EmployerDetails : Structure {
		[Node(Type = NodeType.Element, Name = "EmployerName", MaxLength = 35, Pattern = "\\S.*", IsRequired = true)]
		public string EmployerName;

		[Node(Type = NodeType.Element, Name = "ECON", Pattern = "E3[0-9]{6}[A-Z]")]
		public string Econ;
	}

	public class Paye : Structure {
		/// <summary>
		/// F02 writes two decimals in the current culture, e.g. 1234.5 becomes 1234.50. A null
		/// value writes no element.
		/// </summary>
		[Node(Type = NodeType.Element, Name = "P14Tax", IsRequired = true, StringFormat = "F02")]
		public decimal? P14Tax;

		[Node(Type = NodeType.Element, Name = "TaxAdvance", IsRequired = true, StringFormat = "F02")]
		public decimal? TaxAdvance;

		[Node(Type = NodeType.Element, Name = "TotalTax", IsRequired = true, StringFormat = "F02")]
		public decimal? TotalTax;
	}

	public class EmployeesPayToThirdParty : Structure {
		[Node(Type = NodeType.Text, IsRequired = true)]
		public YesNoType? Value;

		/// <summary>
		/// Left null, the IsIncluded attribute is omitted, while Value is written as the element's
		/// text.
		/// </summary>
		[Node(Type = NodeType.Attribute, Name = "IsIncluded")]
		public YesNoType? IsIncluded;
	}
}
