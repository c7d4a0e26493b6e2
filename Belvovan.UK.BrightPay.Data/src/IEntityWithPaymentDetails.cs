namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Represents a <see cref="IEntity"/> which has all required information for payments to be made.
    /// Used by <see cref="Employee"/> and <see cref="Contractor"/>.
    /// </summary>
    public interface IEntityWithPaymentDetails : IEntity
    {
        /// <summary>
        /// Method for which payments are made from.
        /// <para/>
        /// Default: <see cref="PaymentMethod.Manual"/>.
        /// </summary>
        PaymentMethod PaymentMethod { get; set; }

        /// <summary>
        /// Bank which account is associated with - for BACS only.
        /// </summary>
        string PaymentBankName { get; set; }

        /// <summary>
        /// Bank's branch name - for BACS only.
        /// </summary>
        string PaymentBankBranch { get; set; }

        /// <summary>
        /// Bank's sort code - for BACS only, e.g. 10-20-30 or 102030..
        /// </summary>
        string PaymentBankSortCode { get; set; }

        /// <summary>
        /// Bank account name - for BACS, CHAPS and FPS.
        /// </summary>
        string PaymentBankAccountName { get; set; }

        /// <summary>
        /// Account number - for BACS, CHAPS and FPS.
        /// </summary>
        string PaymentBankAccountNumber { get; set; }

        /// <summary>
        /// Reference for creating a Faster Payment - for FPS only.
        /// <para/>
        /// This will be used to generate <see cref="PaymentBankBacsHash"/>.
        /// </summary>
        string PaymentBankReference { get; set; }

        /// <summary>
        /// Hashed version of <see cref="PaymentBankReference"/> - not for display.
        /// <para/>
        /// Represents <see cref="PaymentBankName"/>, <see cref="PaymentBankReference"/> and <see cref="PaymentBankAccountNumber"/> combined together using %.
        /// </summary>
        string PaymentBankBacsHash { get; set; }
    }
}
