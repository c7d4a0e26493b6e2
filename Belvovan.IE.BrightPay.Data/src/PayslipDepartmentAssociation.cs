namespace Belvovan.IE.BrightPay.Data
{
    public partial class PayslipDepartmentAssociation : IPayslipOrEmployeeDepartmentAssociation, IReportRecordSource
    {
        public PayslipDepartmentAssociation()
        {
        }

        /// <summary>
        /// Built with isUpdating set, a copied association does not redistribute its siblings'
        /// weightings (as EmployeeDepartmentAssociation).
        /// </summary>
        public PayslipDepartmentAssociation(bool isUpdating)
        {
            IsUpdating = isUpdating;
        }

        public Employee Employee => Payslip.Employee;

        /// <summary>
        /// A report column's value for this department's share of the payslip: amounts are the
        /// payslip's amounts times the weighting, to the cent; other values are the payslip's.
        /// </summary>
        public object Query(string query)
        {
            var value = Payslip.Query(query);
            return value is decimal amount ? System.Math.Round(amount * Weighting, 2, System.MidpointRounding.AwayFromZero) : value;
        }

        /// <summary>
        /// After an update, the other department weightings of the payslip are updated (as for the
        /// payment department associations).
        /// </summary>
        partial void OnWeightingChanged()
        {
            if (IsUpdating || EntityState == System.Data.Entity.EntityState.Detached || Entity == null) return;
            this.UpdateOtherWeightings();
        }

        public IEntityWithDepartmentAssociations Entity => Payslip;

        public bool IsUpdating { get; set; }

        public bool IsUpdateSiblingsAfterDeleteEnabled { get; set; }
    }
}
