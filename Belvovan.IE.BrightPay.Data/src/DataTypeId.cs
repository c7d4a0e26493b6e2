/*
 * Long id constants, numbered 1 to 6, naming value types, such as the Decimal given to
 * payslip-item report columns.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class DataTypeId
	{
		public const long Boolean = 1;
		public const long Int32 = 2;
		public const long Double = 3;
		public const long Decimal = 4;
		public const long String = 5;
		public const long DateTime = 6;
	}
}
