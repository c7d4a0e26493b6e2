/*
 * Attaches the association-change notifications whenever a transaction is constructed.
 */
namespace Belvovan.UK.BrightPay.Data {
    public partial class SavingsSchemeTransaction : IHasCollectionTracking, IPayslipItem {
        #region Constructors

        public SavingsSchemeTransaction() {
            ((IHasCollectionTracking)this).InitializeCollectionTracking();
        }

        #endregion
    }
}
