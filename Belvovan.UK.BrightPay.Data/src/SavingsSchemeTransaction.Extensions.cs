/*
 * Builds a transaction from the employee's previous one in the scheme, or from scheme defaults,
 * and computes its amounts and running balances from nicable pay. The constructor and Calculate
 * find the previous transaction the same way: the latest one for the same employee whose payslip
 * period ends earlier. Calculate also records the pay it used, which the contribution type
 * handlers later need. Department associations are replaced by copies of the payslip's.
 */
using System.Linq;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data {
    public partial class SavingsSchemeTransaction {
        #region Constructors

        public SavingsSchemeTransaction(SavingsScheme savingsScheme, Payslip payslip) : this() {
            // Previous transaction: same employee, period ending strictly before this payslip's,
            // latest end date first; none found means this is the employee's first in the scheme,
            // and null scheme defaults then become 0.
            var lastSavingsSchemeTransaction = savingsScheme.Transactions.Where(e => e.Payslip.EmployeeId == payslip.EmployeeId && e.Payslip.Period.EndDate < payslip.Period.EndDate).OrderByDescending(e => e.Payslip.Period.EndDate).FirstOrDefault();
            if (lastSavingsSchemeTransaction != null) {
                StartingEmployeeBalance = lastSavingsSchemeTransaction.StartingEmployeeBalance;
                StartingEmployerBalance = lastSavingsSchemeTransaction.StartingEmployerBalance;
                EmployeeContributionType = lastSavingsSchemeTransaction.EmployeeContributionType;
                EmployeeContribution = lastSavingsSchemeTransaction.EmployeeContribution;
                EmployerContributionType = lastSavingsSchemeTransaction.EmployerContributionType;
                EmployerContribution = lastSavingsSchemeTransaction.EmployerContribution;
            } else {
                EmployeeContributionType = savingsScheme.DefaultEmployeeContributionType;
                EmployeeContribution = savingsScheme.DefaultEmployeeContribution ?? 0;
                EmployerContributionType = savingsScheme.DefaultEmployerContributionType;
                EmployerContribution = savingsScheme.DefaultEmployerContribution ?? 0;
            }
            // Relationships are set after the values; a new EntityObject starts detached, so the
            // assignments above do not trigger recalculation or balance propagation.
            SavingsScheme = savingsScheme;
            Payslip = payslip;
        }

        #endregion

        #region Methods

        private bool _disableStartingEmployeeBalanceCollation;

        /// <summary>
        /// Receives a starting balance pushed from another transaction; the flag stops this one
        /// from pushing it on again.
        /// </summary>
        internal void CopyStartingEmployeeBalance(SavingsSchemeTransaction savingsSchemeTransaction) {
            _disableStartingEmployeeBalanceCollation = true;
            StartingEmployeeBalance = savingsSchemeTransaction.StartingEmployeeBalance;
            _disableStartingEmployeeBalanceCollation = false;
        }

        private bool _disableStartingEmployerBalanceCollation;

        internal void CopyStartingEmployerBalance(SavingsSchemeTransaction savingsSchemeTransaction) {
            _disableStartingEmployerBalanceCollation = true;
            StartingEmployerBalance = savingsSchemeTransaction.StartingEmployerBalance;
            _disableStartingEmployerBalanceCollation = false;
        }

        /// <summary>
        /// Recalculates the payslip this transaction belongs to, if any.
        /// </summary>
        public void OnChanged() {
            if (Payslip != null)
                Payslip.Calculate();
        }

        /// <summary>
        /// Whether or not the current instance of the entity is changed.
        /// </summary>
        /// <returns>bool</returns>
        public bool IsChanged() {
            return EntityState != global::System.Data.Entity.EntityState.Unchanged;
        }

        /// <summary>
        /// Recomputes amounts and balances from nicable pay; Payslip and SavingsScheme must be set.
        /// The previous transaction's running balances are carried forward as stored.
        /// </summary>
        internal void Calculate(decimal nicablePay) {
            _lastUsedNicablePay = nicablePay;
            var lastSavingsSchemeTransaction = SavingsScheme.Transactions.Where(e => e.Payslip.EmployeeId == Payslip.EmployeeId && e.Payslip.Period.EndDate < Payslip.Period.EndDate).OrderByDescending(e => e.Payslip.Period.EndDate).FirstOrDefault();
            // Example: 5 percent of 2000 gives 100.00; with a previous balance of 300 and a
            // withdrawal of 20, EmployeeBalance becomes 380.
            EmployeeContributionAmount = (EmployeeContributionType == ContributionType.Amount ? EmployeeContribution : EmployeeContribution * 0.01M * nicablePay).RoundToNearestPenny();
            EmployeeBalance = (lastSavingsSchemeTransaction != null ? lastSavingsSchemeTransaction.EmployeeBalance : 0M) + EmployeeContributionAmount - EmployeeWithdrawl;
            EmployerContributionAmount = (EmployerContributionType == ContributionType.Amount ? EmployerContribution : EmployerContribution * 0.01M * nicablePay).RoundToNearestPenny();
            EmployerBalance = (lastSavingsSchemeTransaction != null ? lastSavingsSchemeTransaction.EmployerBalance : 0M) + EmployerContributionAmount - EmployerWithdrawl;
        }

        public void CopyStatementDepartmentAssociations() {
            // Existing associations are deleted first, so repeated calls do not pile up copies;
            // each payslip association is then copied with its department and weighting.
            DeleteDepartmentAssociations(Payslip.Context);
            foreach (var departmentAssociation in Payslip.DepartmentAssociations) {
                DepartmentAssociations.Add(new SavingsSchemeTransactionDepartmentAssociation { Department = departmentAssociation.Department, Weighting = departmentAssociation.Weighting });
            }
        }

        public void DeleteDepartmentAssociations(Entities context) {
            // ToList takes a snapshot so the deletions cannot disturb the enumeration.
            foreach (var departmentAssociation in DepartmentAssociations.ToList())
                context.DeleteObject(departmentAssociation);
        }

        #endregion
    }
}
