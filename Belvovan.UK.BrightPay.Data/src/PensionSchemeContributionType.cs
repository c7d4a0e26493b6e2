using System.Xml.Serialization;
using System.Data.Entity.Core.Objects.DataClasses;

namespace Belvovan.UK.BrightPay.Data
{
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	public partial class PensionSchemeContributionType
	{
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		public PensionSchemeContributionType()
		{    
		}
	}
}
