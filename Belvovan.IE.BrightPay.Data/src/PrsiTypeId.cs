/*
 * Long id constants, numbered 1 to 15 with no gaps, for PRSI types covering employees, office
 * holders and self-employed people.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class PrsiTypeId
	{
		public const long Employee = 1;
		public const long ApprovedSchemeParticipant = 2;
		public const long CommunityEmploymentParticipant = 3;
		public const long EmployeeInSubsidiaryEmployment = 4;
		public const long EmployeeOver65 = 5;
		/// <summary>
		/// This name contains an accented á, so code referring to it must use that exact letter.
		/// </summary>
		public const long EmployeeReceivingFásAllowance = 6;
		public const long EmployerUnder16 = 7;
		public const long EmployeeWithOccupationalPension = 8;
		public const long OfficeHolder = 9;
		public const long PublicSectorClassB = 10;
		public const long PublicSectorClassC = 11;
		public const long PublicSectorClassD = 12;
		public const long PublicSectorClassH = 13;
		public const long SelfEmployed = 14;
		public const long SelfEmployedOver65 = 15;
	}
}
