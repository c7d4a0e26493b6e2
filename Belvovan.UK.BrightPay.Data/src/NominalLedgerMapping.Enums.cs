using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
	/// <summary>
	/// Equivalent to BrightPayModel.NominalLedgerItemType
	/// </summary>
	[EdmEnumType(NamespaceName = "BrightPayModel", Name = "NominalLedgerItemType")]
	[DataContract]
	public enum NominalLedgerItemType
	{
		/// <summary>
		/// PAYE
		/// </summary>
		[EnumMember]
		[Description("PAYE")]
		Paye = 1001,

		/// <summary>
		/// Total NICs
		/// </summary>
		[EnumMember]
		[Description("Total NICs")]
		TotalNic = 1002,

		/// <summary>
		/// Student/Postgraduate Loan deductions
		/// </summary>
		[EnumMember]
		[Description("Student/Postgraduate Loan deductions")]
		StudentLoan = 1003,

		/// <summary>
		/// Attachment Order deductions
		/// </summary>
		[EnumMember]
		[Description("Attachment Order deductions")]
		AttachmentOrderDeductions = 1004,

		/// <summary>
		/// Other deductions
		/// </summary>
		[EnumMember]
		[Description("Other deductions")]
		OtherDeductions = 1005,

		/// <summary>
		/// Net wages
		/// </summary>
		[EnumMember]
		[Description("Net wages")]
		NetWages = 1006,

		/// <summary>
		/// Total pension contributions
		/// </summary>
		[EnumMember]
		[Description("Total pension contributions")]
		TotalPension = 1007,


		/// <summary>
		/// Gross wages
		/// </summary>
		[EnumMember]
		[Description("Gross wages")]
		GrossWages = 2001,

		/// <summary>
		/// Employer NICs
		/// </summary>
		[EnumMember]
		[Description("Employer NICs")]
		EmployerNic = 2002,

		/// <summary>
		/// Employer pension contributions
		/// </summary>
		[EnumMember]
		[Description("Employer pension contributions")]
		EmployerPension = 2003,
	}

	/// <summary>
	/// Equivalent to BrightPayModel.NominalLedgerMappingRollup
	/// </summary>
	[EdmEnumType(NamespaceName = "BrightPayModel", Name = "NominalLedgerMappingRollup")]
	[DataContract]
	public enum NominalLedgerMappingRollup
	{
		/// <summary>
		/// <para>N</para>
		/// 
		/// None
		/// </summary>
		[EnumMember]
		[Description("None")]
		None = 0,

		/// <summary>
		/// <para>E</para>
		/// 
		/// EmployeeLevel
		/// </summary>
		[EnumMember]
		[Description("EmployeeLevel")]
		EmployeeLevel = 1,

		/// <summary>
		/// <para>B</para>
		/// 
		/// DateLevel
		/// </summary>
		[EnumMember]
		[Description("DateLevel")]
		DateLevel = 2
	}

	/// <summary>
	/// Equivalent to BrightPayModel.NominalLedgerMappingSubmissionMethod
	/// </summary>
	[EdmEnumType(NamespaceName = "BrightPayModel", Name = "NominalLedgerMappingSubmissionMethod")]
	[DataContract]
	public enum NominalLedgerMappingSubmissionMethod
	{
		/// <summary>
		/// <para>File</para>
		/// 
		/// File
		/// </summary>
		[EnumMember]
		[Description("File")]
		File = 0,

		/// <summary>
		/// <para>Api</para>
		/// 
		/// Api
		/// </summary>
		[EnumMember]
		[Description("Api")]
		Api = 1
	}
}
