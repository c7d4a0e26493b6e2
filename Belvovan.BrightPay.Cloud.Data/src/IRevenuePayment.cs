namespace Belvovan.BrightPay.Cloud.Data
{
    /// <summary>
    /// This interface is for cloud entities which record whether payment has been taken for a client
    /// </summary>
    public interface IRevenuePayment
    {
        /// <summary>
        /// Unique ID for this entity
        /// </summary>
        long Id { get; }

        /// <summary>
        /// Amount paid by the client so far
        /// </summary>
        decimal AmountPaid { get; set; }

        /// <summary>
        /// Date the payment status was last updated by the client
        /// </summary>
        System.DateTime? PaymentDate { get; set; }

        /// <summary>
        /// Update the payment status
        /// </summary>
        /// <param name="amount">Amount paid by the client</param>
        /// <param name="date">Payment date</param>
        /// <param name="statusText">status text if there's been a discrepency in the paymemt</param>
        void CloudUpdatePayment(decimal amount, System.DateTime date, string statusText);
    }
}
