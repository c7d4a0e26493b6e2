using System.Xml.Serialization;
using System.Data.Entity.Core.Objects.DataClasses;
using Belvovan.UK.GovTalk.RTI.HMRC_FPS.V1_0;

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
