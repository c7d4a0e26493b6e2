using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The payslip's take-home pay and cost to employer, what it shows when printed, and the
    /// detaching of a closed payslip's items (they are read back when next used).
    /// </summary>
    public partial class Payslip
    {
        /// <summary>
        /// The take-home pay. Calculate takes every addition and deduction into the net pay, so it is
        /// the net pay.
        /// </summary>
        public decimal Pay => NetPay;

        /// <summary>
        /// What the payslip costs the employer: the gross pay, the employer's National Insurance and
        /// the employer's auto enrolment contributions.
        /// </summary>
        public decimal CostToEmployer => GrossPay + EmployerNIContribution + AeQualifyingSchemeDeductions.Sum(e => e.EmployerContributionAmount + e.EmployerAdditionalVoluntaryContributionAmount);

        /// <summary>
        /// The payslip as a print template's field map reads it: employer, employee, period, the
        /// payments, additions and deductions, the totals of the period and to date.
        /// </summary>
        public Dictionary<string, object> GetPrintablePayslip()
        {
            Employer employer = Context?.Employer;
            List<Dictionary<string, object>> items = PeriodPayments.Select(e => Item("Basic pay", e.Amount))
                .Concat(HourlyPayments.Select(e => Item(string.Format("{0:0.##} hours at {1:N2}{2}", e.Hours, e.Rate, e.Description == null ? null : " (" + e.Description + ")"), e.Amount)))
                .Concat(DailyPayments.Select(e => Item(string.Format("{0:0.##} days at {1:N2}{2}", e.Days, e.Rate, e.Description == null ? null : " (" + e.Description + ")"), e.Amount)))
                .Concat(PiecePayments.Select(e => Item(string.Format("{0:0.##} {1} at {2:N2}", e.Units, e.PieceRate?.TitleForm, e.Rate), e.Amount)))
                .Concat(Additions.OrderBy(e => e.Order).Select(e => Item(e.Description, e.Amount)))
                .ToList();
            List<Dictionary<string, object>> deductions = Deductions.OrderBy(e => e.Order).Select(e => Item(e.Description, e.Amount)).ToList();

            return new Dictionary<string, object>
            {
                { "IsOpen", IsOpen },
                { "EmployerName", employer?.Name },
                { "EmployerPayeReference", employer?.FullPayeReference },
                { "EmployeeName", Employee.FullName },
                { "WorksNumber", Employee.WorksNumber },
                { "NationalInsuranceNumber", Employee.NationalInsuranceNumber },
                { "TaxCode", TaxCode },
                { "NationalInsuranceTable", NationalInsuranceTable.ToString() },
                { "PeriodTypeName", Period.Type.Name },
                { "PeriodNumber", Period.Number },
                { "PeriodName", string.Format("{0} {1} (Ending {2:d MMM yyyy})", Period.Type.Name, Period.Number, Period.EndDate) },
                { "PayDate", EstimatedPayDate },
                { "Payments", items },
                { "Deductions", deductions },
                { "GrossPay", GrossPay },
                { "TaxablePay", TaxablePay },
                { "Tax", Tax },
                { "EmployeeNIContribution", EmployeeNIContributionMinusRefund },
                { "EmployerNIContribution", EmployerNIContribution },
                { "StudentLoanDeduction", StudentLoanDeduction },
                { "PostgraduateLoanDeduction", PostgraduateLoanDeduction },
                { "NetPay", NetPay },
                { "TakeHomePay", Pay },
                { "CumulativeTaxablePay", CumulativeTaxablePay },
                { "CumulativeTax", CumulativeTax },
                { "PaymentMethod", Employee.PaymentMethod.ToString() }
            };
        }

        private static Dictionary<string, object> Item(string description, decimal amount)
        {
            return new Dictionary<string, object> { { "Description", description }, { "Amount", amount } };
        }

        /// <summary>
        /// Detaches the payslip's unchanged items (with their department associations) from the
        /// context and marks their collections to be read back from the file when next used. Items of
        /// a collection holding any change stay.
        /// </summary>
        internal void DetachItems()
        {
            Entities context = Context;
            DetachCollection(context, Additions, () => _isAdditionsInvalid = true);
            DetachCollection(context, Deductions, () => _isDeductionsInvalid = true);
            DetachCollection(context, DailyPayments, () => _isDailyPaymentsInvalid = true);
            DetachCollection(context, HourlyPayments, () => _isHourlyPaymentsInvalid = true);
            DetachCollection(context, PeriodPayments, () => _isPeriodPaymentsInvalid = true);
            DetachCollection(context, PensionSchemeDeductions, () => _isPensionSchemeDeductionsInvalid = true);
            DetachCollection(context, SavingsSchemeTransactions, () => _isSavingsSchemeTransactionsInvalid = true);
            DetachCollection(context, Notes, () => _isNotesInvalid = true);
            DetachCollection(context, NationalInsuranceTableSummaries, () => _isNationalInsuranceTableSummariesInvalid = true);
        }

        private static void DetachCollection<T>(Entities context, EntityCollection<T> collection, System.Action invalidate) where T : EntityObject
        {
            if (!collection.IsLoaded)
            {
                return;
            }

            List<T> items = collection.ToList();
            List<EntityObject> associations = items.OfType<IEntityWithDepartmentAssociations>().SelectMany(e => e.DepartmentAssociations).OfType<EntityObject>().ToList();
            if (items.Concat(associations).Any(e => e.EntityState != EntityState.Unchanged))
            {
                return;
            }

            invalidate();
            foreach (EntityObject entity in associations.Concat(items))
            {
                context.Detach(entity);
            }
        }
    }
}
