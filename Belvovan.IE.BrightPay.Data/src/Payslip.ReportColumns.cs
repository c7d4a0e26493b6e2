/*
 * Supplies the report columns a payslip offers, a helper that gathers keyed values for printing,
 * and the payslip's bank-payment view. GetColumns builds one shared column list on first use:
 * current-period figures first, then the same figures read through PreviousPayslip by dotted
 * paths. PrintableItemSet collects (order, key, value) entries, adding decimal values together
 * when their keys match regardless of case. It then writes them into a dictionary sorted by order
 * and empties itself. The IBankPayment members present the employee as payee, PayIncludingPrePay
 * as the amount, and a reference built from the pay period's type name.
 */
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Xml.Serialization;
using Belvovan.Utilities;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Payslip : IPayslip, IReportRecordSource, IBankPayment
    {
        /// <summary>
        /// Returns the cached _columns list, so every caller gets the same instance and any change
        /// one caller makes to it is seen by later callers.
        /// </summary>
        public static List<ColumnData> GetColumns()
        {
            // Built only while _columns is null. Entries prefixed "PreviousPayslip." read the same
            // figure from the previous payslip. That block leaves out the starter and leaver
            // flags, SSP days and the My Future Fund columns, which have only current-period
            // entries.
            if (_columns == null)
                _columns = new List<ColumnData>
                {
                    new ColumnData("IsStarter", Belvovan.Utilities.ColumnDataType.Logical, "Is a starter", "Starter") { Width = "0.8*" },
                    new ColumnData("IsLeaver", Belvovan.Utilities.ColumnDataType.Logical, "Is a leaver", "Leaver") { Width = "0.8*" },
                    new ColumnData("SumOfPayments", "Total basic pay", "Basic pay"),
                    new ColumnData("TotalHoursWorked", Belvovan.Utilities.ColumnDataType.Numeric, "Total hours worked", "Hours") { Width = "0.6*" },
                    new ColumnData("TotalDaysWorked", Belvovan.Utilities.ColumnDataType.Numeric, "Total days worked", "Days") { Width = "0.6*" },
                    new ColumnData("SspAllowedDays", Belvovan.Utilities.ColumnDataType.Numeric, "Statutory Sick Pay Days", "SSP days") { Width = "0.8*" },
                    new ColumnData("Ssp", "Statutory Sick Pay", "SSP") { Width = "0.8*" },
                    new ColumnData("NotionalPay", "Notional pay"),
                    new ColumnData("GrossPay", "Gross pay"),
                    new ColumnData("PayeablePay", "Taxable pay"),
                    new ColumnData("Paye", "Tax"),
                    new ColumnData("Usc", "USC"),
                    new ColumnData("EmployeePrsiablePay", "Employee PRSI-able pay"),
                    new ColumnData("EmployeePrsi", "Employee PRSI"),
                    new ColumnData("EmployerPrsiablePay", "Employer PRSI-able pay"),
                    new ColumnData("EmployerPrsi", "Employer PRSI"),
                    new ColumnData("NetPay", "Net pay"),
                    new ColumnData("AeEmployeeContribution", "Employee My Future Fund", "Employee MFF"),
                    new ColumnData("AeEmployerContribution", "Employer My Future Fund", "Employer MFF"),
                    new ColumnData("AeTotalContribution", "Total My Future Fund", "Total MFF"),
                    new ColumnData("PensionablePay", "Pensionable pay"),
                    new ColumnData("TotalEmployeePension", "Employee pension"),
                    new ColumnData("EmployerPension", "Employer pension"),
                    new ColumnData("TotalPension", "Total pension"),
                    new ColumnData("Lpt", "LPT"),
                    new ColumnData("Pay", "Take-home pay"),
                    new ColumnData("CostToEmployer", "Cost to employer"),

                    new ColumnData("PreviousPayslip.SumOfPayments", "Total basic pay in previous period", "Basic pay in previous period"),
                    new ColumnData("PreviousPayslip.TotalHoursWorked", Belvovan.Utilities.ColumnDataType.Numeric, "Total hours worked in previous period", "Hours in previous period") { Width = "0.6*" },
                    new ColumnData("PreviousPayslip.TotalDaysWorked", Belvovan.Utilities.ColumnDataType.Numeric, "Total days worked in previous period", "Days in previous period") { Width = "0.6*" },
                    new ColumnData("PreviousPayslip.NotionalPay", "Notional pay in previous period"),
                    new ColumnData("PreviousPayslip.Ssp", "Statutory Sick Pay in previous period", "SSP in previous period"),
                    new ColumnData("PreviousPayslip.GrossPay", "Gross pay in previous period"),
                    new ColumnData("PreviousPayslip.PayeablePay", "Taxable pay in previous period"),
                    new ColumnData("PreviousPayslip.Paye", "Tax in previous period"),
                    new ColumnData("PreviousPayslip.Usc", "USC in previous period"),
                    new ColumnData("PreviousPayslip.EmployeePrsiablePay", "Employee PRSI-able pay in previous period"),
                    new ColumnData("PreviousPayslip.EmployeePrsi", "Employee PRSI in previous period"),
                    new ColumnData("PreviousPayslip.EmployerPrsiablePay", "Employer PRSI-able pay in previous period"),
                    new ColumnData("PreviousPayslip.EmployerPrsi", "Employer PRSI in previous period"),
                    new ColumnData("PreviousPayslip.NetPay", "Net pay in previous period"),
                    new ColumnData("PreviousPayslip.PensionablePay", "Pensionable pay in previous period"),
                    new ColumnData("PreviousPayslip.TotalEmployeePension", "Employee pension in previous period"),
                    new ColumnData("PreviousPayslip.EmployerPension", "Employer pension in previous period"),
                    new ColumnData("PreviousPayslip.TotalPension", "Total pension in previous period"),
                    new ColumnData("PreviousPayslip.Lpt", "LPT in previous period"),
                    new ColumnData("PreviousPayslip.Pay", "Take-home pay in previous period"),
                    new ColumnData("PreviousPayslip.CostToEmployer", "Cost to employer in previous period"),
                };

            return _columns;
        }


        /// <summary>
        /// Gathers printable values in any order and releases them sorted by their order number,
        /// with decimal values under the same key merged.
        /// </summary>
        private class PrintableItemSet
        {
            /// <summary>
            /// Item1 is the sort order, Item2 the key and Item3 the value.
            /// </summary>
            private readonly List<Tuple<int, string, object>> _items = new List<Tuple<int, string, object>>();


            /// <summary>
            /// With rollUp on, a decimal whose key matches an existing decimal entry is added to
            /// that entry. For example, Add(1, "Bonus", 10m) and then Add(5, "bonus", 5m) leave one
            /// entry with order 1, key "Bonus" and value 15. Values that are not decimals, or calls
            /// with rollUp false, are always appended, even when the key already exists.
            /// </summary>
            public void Add(int order, string key, object value, bool rollUp = true)
            {
                if (rollUp && value is decimal)
                {
                    // The key comparison ignores case. The existing entry must also hold a
                    // decimal, so a non-decimal value under the same key is never merged.
                    var existingItem =
                        _items.FirstOrDefault(e => string.Compare(e.Item2, key, true) == 0 && e.Item3 is decimal);

                    if (existingItem != null)
                    {
                        // Tuples cannot be changed, so the entry is replaced at the same index. It
                        // keeps its first order and key spelling and only the value changes.
                        _items[_items.IndexOf(existingItem)] = new Tuple<int, string, object>(existingItem.Item1,
                            existingItem.Item2, (decimal)existingItem.Item3 + (decimal)value);
                        return;
                    }
                }

                _items.Add(new Tuple<int, string, object>(order, key, value));
            }


            /// <summary>
            /// Moves every entry into the dictionary and then clears the set. After this the set is
            /// empty and can be filled again.
            /// </summary>
            public void ExpungeTo(Dictionary<string, object> dictionary)
            {
                // OrderBy is a stable sort, so entries with equal order numbers keep the order in
                // which they were added.
                var items = _items.OrderBy(e => e.Item1);

                foreach (var payslipItem in items)
                    dictionary.AddUnique(payslipItem.Item2, payslipItem.Item3);

                _items.Clear();
            }
        }

        #region IBankPayment

        /// <summary>
        /// The employee on the payslip is the bank payee.
        /// </summary>
        public Data.IBankPayee Payee => Employee;

        /// <summary>
        /// The amount paid to the bank is PayIncludingPrePay, not Pay.
        /// </summary>
        decimal IBankPayment.PaymentAmount => PayIncludingPrePay;

        /// <summary>
        /// Adds "LY PAY" to the upper-cased period type name, so a type named "Week" gives "WEEKLY
        /// PAY" and "Month" gives "MONTHLY PAY".
        /// </summary>
        string IBankPayment.PayeeReference => $"{Period.Type.Name.ToUpper()}LY PAY";

        #endregion

        /// <summary>
        /// The explicit IEntity member returns the base entity's EntityState.
        /// </summary>
        EntityState IEntity.EntityState => base.EntityState;
    }
}
