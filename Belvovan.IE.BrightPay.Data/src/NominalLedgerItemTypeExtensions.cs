/*
 * Extension methods on NominalLedgerItemType: GetOrder gives a type's position in a fixed list,
 * and IsCredit classifies a type by its numeric enum value.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class NominalLedgerItemTypeExtensions
	{
		private static readonly NominalLedgerItemType[] NominalLedgerItemTypeOrder = {
			NominalLedgerItemType.Paye,
			NominalLedgerItemType.TotalPrsi,
			NominalLedgerItemType.Usc,
			NominalLedgerItemType.Lpt,
			NominalLedgerItemType.OtherDeductions,
			NominalLedgerItemType.NetWages,
			NominalLedgerItemType.TotalPension,
			NominalLedgerItemType.GrossWages,
			NominalLedgerItemType.EmployerPrsi,
			NominalLedgerItemType.EmployerPension,
		};

		public static int GetOrder(this NominalLedgerItemType type)
		{
			// Returns -1 for a type not in the list; Paye gives 0 and EmployerPension 9.
			return System.Array.IndexOf(NominalLedgerItemTypeOrder, type);
		}

		public static bool IsCredit(this NominalLedgerItemType type)
		{
			// Any value below 2000 counts as credit: 1999 is credit, 2000 is not.
			return (int)type < 2000;
		}
	}
}
