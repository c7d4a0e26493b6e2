/*
 * Chooses how a deduction is worked out, as a fixed amount or a percentage of one pay figure,
 * mapped into the BrightPayModel entity model.
 */
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
	[DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "DeductionCalculationMethod")]
	public enum DeductionCalculationMethod
	{
		[EnumMember, Description("Basic amount")]
		BasicAmount = 1,

		[EnumMember, Description("% of basic pay")]
		PercentageOfBasicPay = 2,

		[EnumMember, Description("% of gross pay")]
		PercentageOfGrossPay = 3,

		[EnumMember, Description("% of AE qualifying earnings")]
		PercentageOfAeQualifyingEarnings = 5,

		/// <summary>
		/// Values are explicit, so this is 4 though listed after 5; no member is 0, so a default
		/// value matches none.
		/// </summary>
		[EnumMember, Description("% of net pay")]
		PercentageOfNetPay = 4
	}
}
