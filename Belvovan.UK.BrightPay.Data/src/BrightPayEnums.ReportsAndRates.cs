using System.ComponentModel;
using System.Runtime.Serialization;
using System.Data.Entity.Core.Objects.DataClasses;

namespace Belvovan.UK.BrightPay.Data
{
	/// <summary>
	/// Equivalent to BrightPayModel.ReportGroupBy
	/// </summary>
	public enum ReportGroupBy
	{
		/// <summary>
		/// <para>Department</para>
		/// 
		/// Department
		/// </summary>
		Department = 0,
	}

	/// <summary>
	/// Equivalent to BrightPayModel.ReportColumnCategory
	/// </summary>
	public enum ReportColumnCategory
	{
		/// <summary>
		/// <para>ItemDetails</para>
		/// 
		/// Item details
		/// </summary>
		ItemDetails = 1,

		/// <summary>
		/// <para>PeriodAmount</para>
		/// 
		/// Period amount
		/// </summary>
		PeriodAmount = 2,

		/// <summary>
		/// <para>YearToDate</para>
		/// 
		/// Year-to-date
		/// </summary>
		YearToDate = 3,

		/// <summary>
		/// <para>EmployerItem</para>
		/// 
		/// Employer item
		/// </summary>
		EmployerItem = 4
	}

	/// <summary>
	/// Equivalent to BrightPayModel.ReportDataRecordType
	/// </summary>
	public enum ReportDataRecordType
	{
		/// <summary>
		/// <para>Normal</para>
		/// 
		/// Normal
		/// </summary>
		Normal = 0,

		/// <summary>
		/// <para>Group</para>
		/// 
		/// Group
		/// </summary>
		Group = 1,

		/// <summary>
		/// <para>Aggregate</para>
		/// 
		/// Aggregate
		/// </summary>
		Aggregate = 2
	}

	/// <summary>
	/// Equivalent to BrightPayModel.RateUsage
	/// </summary>
	public enum RateUsage
	{
		/// <summary>
		/// <para>None</para>
		/// 
		/// None
		/// </summary>
		None = 0,

		/// <summary>
		/// <para>Payee</para>
		/// 
		/// Payee
		/// </summary>
		Payee = 1,

		/// <summary>
		/// <para>Employer</para>
		/// 
		/// Employer
		/// </summary>
		Employer = 2
	}

	/// <summary>
	/// Equivalent to BrightPayModel.RepetitionMethod
	/// </summary>
	[EdmEnumType(NamespaceName = "BrightPayModel", Name = "RepetitionMethod")]
	[DataContract]
	public enum RepetitionMethod
	{
		/// <summary>
		/// <para>ThisPeriodOnly</para>
		/// 
		/// Applicable to this period only
		/// </summary>
		[EnumMember]
		[Description("Applicable to this period only")]
		ThisPeriodOnly = 1,

		/// <summary>
		/// <para>RepeatUntilManuallyRemoved</para>
		/// 
		/// Repeat until manually removed
		/// </summary>
		[EnumMember]
		[Description("Repeat until manually removed")]
		RepeatUntilManuallyRemoved = 2,

		/// <summary>
		/// <para>RepeatUntilDate</para>
		/// 
		/// Repeat up to date:
		/// </summary>
		[EnumMember]
		[Description("Repeat up to date:")]
		RepeatUntilDate = 3
	}
}
