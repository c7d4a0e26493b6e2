namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The employer's payment settings as the payment screens read them: the notes and coins it pays
    /// cash in, and its attributes (the payer chosen at a payment provider).
    /// </summary>
    public partial class Employer : IEntityWithAttributes
    {
        /// <summary>
        /// The notes and coins a cash payment of the amount takes, of the denominations the employer uses.
        /// </summary>
        public CashRequirement GetCashRequirement(decimal amount)
        {
            return new CashRequirement(amount, UseOneHundredPoundNotes, UseFiftyPoundNotes, UseTwentyPoundNotes, UseTenPoundNotes, UseFivePoundNotes, UseTwoPoundCoins, UseOnePoundCoins, UseFiftyPenceCoins, UseTwentyPenceCoins, UseTenPenceCoins, UseFivePenceCoins, UseTwoPenceCoins, UseOnePenceCoins);
        }
    }
}
