/*
 * Declares the enums the payroll data uses. The first four are mapped into the "BrightPayModel"
 * entity model and marked for data-contract serialization. Each of their members has an explicit
 * number starting at 1 and a Description attribute with display text. The last two are plain
 * enums.
 */
using System.Data.Entity.Core.Objects.DataClasses;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
	/// <summary>
	/// Members carry explicit numbers, so existing ones should keep their values when the list
	/// changes.
	/// </summary>
	[EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "ExemptionState")]
	[DataContract]
	public enum ExemptionState
	{
		[EnumMember]
		[Description("Not applicable")]
		NotApplicable = 1,
		[EnumMember]
		[Description("Tax Credit Cert indicates PAYE Exempt")]
		PayeExempt = 2,
		[EnumMember]
		[Description("Tax Credit Cert indicates USC Exempt")]
		UscExempt = 3,
		[EnumMember]
		[Description("Tax Credit Cert indicates both PAYE and USC Exempt")]
		PayeAndUscExempt = 4,
		[EnumMember]
		[Description("PAYE Exclusion Order is held, without A1 (formerly E101) certificate")]
		PayeExclusion = 5,
		[EnumMember]
		[Description("PAYE Exclusion Order is held, with A1 (formerly E101) certificate")]
		PayeExclusionWithE101 = 6,
	}

	[EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "Movement")]
	[DataContract]
	public enum Movement
	{
		[EnumMember]
		[Description("NoChange")]
		NoChange = 1,
		[EnumMember]
		[Description("Up")]
		Up = 2,
		[EnumMember]
		[Description("Down")]
		Down = 3
	}

	[EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "P30PeriodType")]
	[DataContract]
	public enum P30PeriodType
	{
		[EnumMember]
		[Description("Month")]
		Month = 1,
		[EnumMember]
		[Description("Quarter")]
		Quarter = 2
	}

	[EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "PrdCalculationMethod")]
	[DataContract]
	public enum PrdCalculationMethod
	{
		[EnumMember]
		[Description("Not applicable")]
		NotApplicable = 1,
		[EnumMember]
		[Description("Standard")]
		Standard = 2,
		[EnumMember]
		[Description("Use 10%")]
		TenPercent = 4,
		[EnumMember]
		[Description("Use 10.5%")]
		TenPointFivePercent = 5
	}

	/// <summary>
	/// No attributes and no explicit numbers here, so the members count up from 0.
	/// </summary>
	public enum NominalLedgerItemTypeCategory { Basic, Director, User }

	/// <summary>
	/// Selects the layout of P2cActionsDocument: a single table, one table per calendar day, or one
	/// table per employee.
	/// </summary>
	public enum P2cActionGrouping { None, Date, Employee }
}
