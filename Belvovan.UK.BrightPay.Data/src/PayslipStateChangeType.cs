using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
	/// <summary>
	/// Equivalent to BrightPayModel.PayslipStateChangeType
	/// </summary>
	[EdmEnumType(NamespaceName = "BrightPayModel", Name = "PayslipStateChangeType")]
	[DataContract]
	public enum PayslipStateChangeType
	{
		/// <summary>
		/// <para>Open</para>
		/// 
		/// Opened
		/// </summary>
		[EnumMember]
		[Description("Opened")]
		Open = 1,

		/// <summary>
		/// <para>Close</para>
		/// 
		/// Finalised
		/// </summary>
		[EnumMember]
		[Description("Finalised")]
		Close = 2,
	}
}
