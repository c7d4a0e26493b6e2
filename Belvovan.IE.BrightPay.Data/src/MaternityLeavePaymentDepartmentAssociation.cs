namespace Belvovan.IE.BrightPay.Data
{
    public partial class MaternityLeavePaymentDepartmentAssociation : IDepartmentAssociation
    {
        #region IDepartmentAssociation

        public IEntityWithDepartmentAssociations Entity { get { return MaternityLeavePayment; } }

        public bool IsUpdating { get; set; }

        /// <summary>
        /// Other weightings are rebalanced only for an attached association that has an owner.
        /// Nothing happens while IsUpdating is set.
        /// </summary>
        void OnWeightingChanged()
        {
            //do not proceed unless we have an owner already and are not updating
            if (IsUpdating || EntityState == System.Data.Entity.EntityState.Detached || Entity == null) return;
            //update weightings
            this.UpdateOtherWeightings();
        }

        #endregion
    }
}
