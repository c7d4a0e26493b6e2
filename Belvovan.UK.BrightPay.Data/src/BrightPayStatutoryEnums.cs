using System.Data.Entity.Core.Objects.DataClasses;

namespace Belvovan.UK.BrightPay.Data
{
	/// <summary>
	/// Equivalent to BrightPayModel.ParentingLeaveType
	/// </summary>
	public enum ParentingLeaveType
	{
		/// <summary>
		/// <para>Maternity</para>
		/// 
		/// Maternity
		/// </summary>
		Maternity = 1,

		/// <summary>
		/// <para>Paternity</para>
		/// 
		/// Paternity
		/// </summary>
		Paternity = 2,

		/// <summary>
		/// <para>PaternityForAdoption</para>
		/// 
		/// Paternity for adoption
		/// </summary>
		PaternityForAdoption = 3,

		/// <summary>
		/// <para>Adoption</para>
		/// 
		/// Adoption
		/// </summary>
		Adoption = 6,

		/// <summary>
		/// <para>SharedParental</para>
		/// 
		/// Shared parental
		/// </summary>
		SharedParental = 7,

		/// <summary>
		/// <para>SharedParentalForAdoption</para>
		/// 
		/// Shared parental for adoption
		/// </summary>
		SharedParentalForAdoption = 8,

		/// <summary>
		/// <para>ParentalBereavement</para>
		/// 
		/// Parental bereavement
		/// </summary>
		ParentalBereavement = 9,

		/// <summary>
		/// <para>NeonatalCare</para>
		/// 
		/// Neonatal Care
		/// </summary>
		NeonatalCare = 10
	}

	/// <summary>
	/// Identifiers of the pay period types
	/// </summary>
	public static class PeriodTypeId
	{
		/// <summary>
		/// These ids are typed long, so comparisons against int values widen implicitly. Changing
		/// an existing value would change which period type that number refers to wherever it is
		/// compared.
		/// </summary>
		public const long Week = 1;
		public const long Fortnight = 2;
		public const long FourWeek = 3;
		public const long EightWeek = 4;
		public const long Month = 5;
		public const long BiMonth = 6;
		public const long Quarter = 7;
		public const long SixMonth = 8;
		/// <summary>
		/// TwelveMonth is 20, not 9, so the ids are not a contiguous run. Look them up by name
		/// rather than counting, looping over 1 to 9 or using them as array indexes.
		/// </summary>
		public const long TwelveMonth = 20;
	}
}
