/*
 * For every mapping target, export reports enabled and API reports disabled, whatever the target's
 * value.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class NominalLedgerMappingTargetExtensions
	{
		public static bool IsExportEnabled(this NominalLedgerMappingTarget type)
		{
			return true;
		}

		public static bool IsApiEnabled(this NominalLedgerMappingTarget type)
		{
			return false;
		}
	}
}
