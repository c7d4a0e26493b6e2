using System.Data.Entity.Core.Objects.DataClasses;

namespace Belvovan.UK.BrightPay.Data
{
	/// <summary>
	/// Equivalent to BrightPayModel.SubcontractorOrderingMethod
	/// </summary>
	public enum SubcontractorOrderingMethod
	{
		/// <summary>
		/// <para>TradingName</para>
		/// 
		/// Trading name
		/// </summary>
		TradingName = 1,

		/// <summary>
		/// <para>Utr</para>
		/// 
		/// UTR
		/// </summary>
		Utr = 2,

		/// <summary>
		/// <para>NinoOrCrn</para>
		/// 
		/// NINO or CRN
		/// </summary>
		NinoOrCrn = 3,

		/// <summary>
		/// <para>WorksNumber</para>
		/// 
		/// Works number (SUB REF)
		/// </summary>
		WorksNumber = 4
	}

	/// <summary>
	/// Equivalent to BrightPayModel.SubcontractorNameDisplayStyle
	/// </summary>
	public enum SubcontractorNameDisplayStyle
	{
		/// <summary>
		/// <para>TradingName</para>
		/// 
		/// Trading name
		/// </summary>
		TradingName = 1,

		/// <summary>
		/// <para>WorksNumber</para>
		/// 
		/// Works number (SUB REF)
		/// </summary>
		WorksNumber = 4,

		/// <summary>
		/// <para>NinoOrCrnUtr</para>
		/// 
		/// NINO or CRN / UTR
		/// </summary>
		NinoOrCrn = 3,

		/// <summary>
		/// <para>Utr</para>
		/// 
		/// UTR
		/// </summary>
		Utr = 2
	}
}
