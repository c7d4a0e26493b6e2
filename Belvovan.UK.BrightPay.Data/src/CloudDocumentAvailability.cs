/*
 * Sets when a cloud document becomes available relative to a relevant date; DataContract and
 * EdmEnumType map it for serialization and the BrightPayModel entity model, with fixed values 0 to
 * 3.
 */
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
	[DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "CloudDocumentAvailability")]
	public enum CloudDocumentAvailability
	{
		[EnumMember, Description("WhenReady")]
		WhenReady = 0,

		[EnumMember, Description("OnRelevantDate")]
		OnRelevantDate = 1,

		[EnumMember, Description("BeforeRelevantDate")]
		BeforeRelevantDate = 2,

		[EnumMember, Description("AfterRelevantDate")]
		AfterRelevantDate = 3,
	}
}
