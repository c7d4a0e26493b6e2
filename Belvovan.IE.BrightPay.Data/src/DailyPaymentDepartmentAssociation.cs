namespace Belvovan.IE.BrightPay.Data
{
    public partial class DailyPaymentDepartmentAssociation : IDepartmentAssociation
    {
        /// <summary>
        /// After an update, the other department weightings are updated (as AdoptionLeavePaymentDepartmentAssociation).
        /// </summary>
        partial void OnWeightingChanged()
        {
            if (IsUpdating || EntityState == System.Data.Entity.EntityState.Detached || Entity == null) return;
            this.UpdateOtherWeightings();
        }

        /// <summary>
        /// The owning DailyPayment as seen through the interface; null until the relationship is set.
        /// </summary>
        public IEntityWithDepartmentAssociations Entity { get { return DailyPayment; } }

        /// <summary>
        /// Set this while changing several weightings together, so each change does not trigger a
        /// redistribution.
        /// </summary>
        public bool IsUpdating { get; set; }
    }
}
