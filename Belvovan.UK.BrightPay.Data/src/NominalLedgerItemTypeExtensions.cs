namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The UK twin of 009's NominalLedgerItemTypeExtensions.
    /// </summary>
    public static class NominalLedgerItemTypeExtensions
    {
        /// <summary>
        /// The types below 2000 (tax, NICs, deductions, net and pension liabilities) are credits; the
        /// wages, employer NIC and employer pension costs are debits.
        /// </summary>
        public static bool IsCredit(this NominalLedgerItemType type)
        {
            return (int)type < 2000;
        }
    }
}
