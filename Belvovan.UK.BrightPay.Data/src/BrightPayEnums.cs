using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Belvovan;
using System.Data.Entity.Core.Objects.DataClasses;

namespace Belvovan.UK.BrightPay.Data
{
	/// <summary>
	/// Equivalent to BrightPayModel.PeriodTypeBasis
	/// </summary>
	[EdmEnumType(NamespaceName = "BrightPayModel", Name = "PeriodTypeBasis")]
	[DataContract]
	public enum PeriodTypeBasis
	{
		/// <summary>
		/// <para>Weeklybasis</para>
		/// 
		/// Weekly
		/// </summary>
		[EnumMember]
		[Description("Weekly")]
		Weekly = 1,

		/// <summary>
		/// <para>Monthlybasis</para>
		/// 
		/// Monthly
		/// </summary>
		[EnumMember]
		[Description("Monthly")]
		Monthly = 2
	}

	/// <summary>
	/// Equivalent to BrightPayModel.PostgraduateLoanPlan
	/// </summary>
	[EdmEnumType(NamespaceName = "BrightPayModel", Name = "PostgraduateLoanPlan")]
	[DataContract]
	public enum PostgraduateLoanPlan
	{
		/// <summary>
		/// <para>NotApplicableNotApplicable</para>
		/// 
		/// Not applicable (do not deduct Postgraduate Loan repayments)
		/// </summary>
		[EnumMember]
		[Description("Not applicable (do not deduct Postgraduate Loan repayments)")]
		NotApplicable = 1,

		/// <summary>
		/// <para>DefaultDefault</para>
		/// 
		/// Deduct Postgraduate Loan repayments
		/// </summary>
		[EnumMember]
		[Description("Deduct Postgraduate Loan repayments")]
		Default = 2
	}

	/// <summary>
	/// Equivalent to BrightPayModel.ReportColumnDataType
	/// </summary>
	[EdmEnumType(NamespaceName = "BrightPayModel", Name = "ReportColumnDataType")]
	[DataContract]
	public enum ReportColumnDataType
	{
		/// <summary>
		/// <para>BooleanBoolean</para>
		/// 
		/// Boolean
		/// </summary>
		[EnumMember]
		[Description("Boolean")]
		Boolean = 1,

		/// <summary>
		/// <para>Int32Int32</para>
		/// 
		/// Int32
		/// </summary>
		[EnumMember]
		[Description("Int32")]
		Int32 = 2,

		/// <summary>
		/// <para>DoubleDouble</para>
		/// 
		/// Double
		/// </summary>
		[EnumMember]
		[Description("Double")]
		Double = 3,

		/// <summary>
		/// <para>DecimalDecimal</para>
		/// 
		/// Decimal
		/// </summary>
		[EnumMember]
		[Description("Decimal")]
		Decimal = 4,

		/// <summary>
		/// <para>StringString</para>
		/// 
		/// String
		/// </summary>
		[EnumMember]
		[Description("String")]
		String = 5,

		/// <summary>
		/// <para>DateTimeDateTime</para>
		/// 
		/// DateTime
		/// </summary>
		[EnumMember]
		[Description("DateTime")]
		DateTime = 6
	}

	/// <summary>
	/// Equivalent to BrightPayModel.ReportShowResultsFor
	/// </summary>
	[EdmEnumType(NamespaceName = "BrightPayModel", Name = "ReportShowResultsFor")]
	[DataContract]
	public enum ReportShowResultsFor
	{
		/// <summary>
		/// <para>ItemsItems</para>
		/// 
		/// Items
		/// </summary>
		[EnumMember]
		[Description("Items")]
		Items = 1,

		/// <summary>
		/// <para>DepartmentsDepartments</para>
		/// 
		/// Departments
		/// </summary>
		[EnumMember]
		[Description("Departments")]
		Departments = 2,

		/// <summary>
		/// <para>BothBoth</para>
		/// 
		/// Both
		/// </summary>
		[EnumMember]
		[Description("Both")]
		Both = 3
	}

	/// <summary>
	/// Equivalent to BrightPayModel.ReportType
	/// </summary>
	[EdmEnumType(NamespaceName = "BrightPayModel", Name = "ReportType")]
	[DataContract]
	public enum ReportType
	{
		/// <summary>
		/// <para>PayrollPayroll</para>
		/// 
		/// Payroll
		/// </summary>
		[EnumMember]
		[Description("Payroll")]
		Payroll = 1,

		/// <summary>
		/// <para>HmrcPaymentsHmrcPayments</para>
		/// 
		/// HmrcPayments
		/// </summary>
		[EnumMember]
		[Description("HmrcPayments")]
		HmrcPayments = 2,

		/// <summary>
		/// <para>CisCis</para>
		/// 
		/// Cis
		/// </summary>
		[EnumMember]
		[Description("Cis")]
		Cis = 3
	}

	/// <summary>
	/// Equivalent to BrightPayModel.ReverseCalculationTarget
	/// </summary>
	[EdmEnumType(NamespaceName = "BrightPayModel", Name = "ReverseCalculationTarget")]
	[DataContract]
	public enum ReverseCalculationTarget
	{
		/// <summary>
		/// <para>NetPayNetPay</para>
		/// 
		/// Net pay
		/// </summary>
		[EnumMember]
		[Description("Net pay")]
		NetPay = 0,

		/// <summary>
		/// <para>TakeHomePayTakeHomePay</para>
		/// 
		/// Take home pay
		/// </summary>
		[EnumMember]
		[Description("Take home pay")]
		TakeHomePay = 1,

		/// <summary>
		/// <para>CostToEmployerCostToEmployer</para>
		/// 
		/// Cost to employer
		/// </summary>
		[EnumMember]
		[Description("Cost to employer")]
		CostToEmployer = 2,

		/// <summary>
		/// The net pay of the statement, whether a payslip or a subcontractor's payslip (the one
		/// target offered where there is no payslip).
		/// </summary>
		[EnumMember]
		[Description("Net pay (all payees)")]
		AllEmployees = 3
	}

	/// <summary>
	/// Equivalent to BrightPayModel.SecondedStatus
	/// </summary>
	[EdmEnumType(NamespaceName = "BrightPayModel", Name = "SecondedStatus")]
	[DataContract]
	public enum SecondedStatus
	{
		/// <summary>
		/// <para>InUk183DaysOrMore</para>
		/// 
		/// Intends to live in UK for 183 days or more
		/// </summary>
		[EnumMember]
		[Description("Intends to live in UK for 183 days or more")]
		InUk138DaysOrMore = 2,

		/// <summary>
		/// <para>InUkLessThan183Days</para>
		/// 
		/// Intends to live in UK for less than 183 days
		/// </summary>
		[EnumMember]
		[Description("Intends to live in UK for less than 183 days")]
		InUkLessThan183Days = 3,

		/// <summary>
		/// <para>InOutUk</para>
		/// 
		/// Will be working both in and out of the UK but living abroad
		/// </summary>
		[EnumMember]
		[Description("Will be working both in and out of the UK but living abroad")]
		InOutUk = 4
	}

	/// <summary>
	/// Equivalent to BrightPayModel.StarterDeclaration
	/// </summary>
	[EdmEnumType(NamespaceName = "BrightPayModel", Name = "StarterDeclaration")]
	[DataContract]
	public enum StarterDeclaration
	{
		/// <summary>
		/// <para>InTaxYear_FirstJob</para>
		/// 
		/// (A) This is the employee's first employment since 6th April
		/// </summary>
		[EnumMember]
		[Description("(A) This is the employee's first employment since 6th April")]
		FirstJobInTaxYear = 1,

		/// <summary>
		/// <para>OnlyJob</para>
		/// 
		/// (B) This is the employee's only employment
		/// </summary>
		[EnumMember]
		[Description("(B) This is the employee's only employment")]
		OnlyJob = 2,

		/// <summary>
		/// <para>AdditionalJob</para>
		/// 
		/// (C) The employee has another employment (or pension)
		/// </summary>
		[EnumMember]
		[Description("(C) The employee has another employment (or pension)")]
		AdditionalJob = 3,

		/// <summary>
		/// <para>Unknown</para>
		/// 
		/// Employee has no P45 or starter declaration
		/// </summary>
		[EnumMember]
		[Description("Employee has no P45 or starter declaration")]
		Unknown = 4
	}
}
