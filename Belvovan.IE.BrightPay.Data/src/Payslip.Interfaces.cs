using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Reflection;
using Belvovan.IE.BrightPay.Data.Reporting;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Payslip
    {
        public Entities Context { get; set; }

        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

        /// <summary>
        /// The USC week-53 exclusion is an employee setting; the payslip is recalculated when it changes.
        /// </summary>
        public bool IsExcludedFromUscConcessionInWeek53 => Employee.IsExcludedFromUscConcessionInWeek53;

        /// <summary>
        /// The amount a bank payment file pays: a set override, else the pay including any pre-paid
        /// amount.
        /// </summary>
        public decimal OverridingPayIncludingPrePay
        {
            get { return _overridingPayIncludingPrePay != 0m ? _overridingPayIncludingPrePay : PayIncludingPrePay; }
            set { _overridingPayIncludingPrePay = value; }
        }

        void IHasCollectionTracking.InitializeCollectionTracking()
        {
            PeriodReference.AssociationChanged += (s, a) => OnPropertyChanged("Period");
            EmployeeReference.AssociationChanged += (s, a) => OnPropertyChanged("Employee");
        }

        /// <summary>
        /// A saved change of IsOpen is recorded in the dated history of payslip state changes.
        /// </summary>
        void IOnSaving.OnSaving(Entities entities, ObjectStateEntry entry)
        {
            if (entry.State == EntityState.Modified && entry.GetModifiedProperties().Contains("IsOpen"))
            {
                PayslipStateChange.Add(entities.GetStoreConnection(), Id, IsOpen ? PayslipStateChangeType.Open : PayslipStateChangeType.Close);
            }
        }

        /// <summary>
        /// The value of a report column for this payslip: a payslip property by name, or, for a payslip
        /// item column keyed "[Type|Id|Property]" (PayslipItemReportColumnDefinition.Key), the sum of
        /// that property over the payslip's items of the rate, type or scheme. Item sums are cached.
        /// </summary>
        public object Query(string query)
        {
            if (string.IsNullOrEmpty(query))
            {
                return null;
            }

            if (!query.StartsWith("[") || !query.EndsWith("]"))
            {
                return GetType().GetProperty(query, BindingFlags.Public | BindingFlags.Instance)?.GetValue(this);
            }

            if (_queryCache == null)
            {
                _queryCache = new Dictionary<string, decimal>();
            }

            if (_queryCache.TryGetValue(query, out decimal cached))
            {
                return cached;
            }

            string[] parts = query.Substring(1, query.Length - 2).Split('|');
            if (parts.Length != 3 || !Enum.TryParse(parts[0], out PayslipItemReportColumnDefinitionType type) || !long.TryParse(parts[1], out long id))
            {
                return null;
            }

            IEnumerable<object> items;
            switch (type)
            {
                case PayslipItemReportColumnDefinitionType.HourlyRate:
                    items = HourlyPayments.Where(e => e.HourlyRateId == id);
                    break;
                case PayslipItemReportColumnDefinitionType.DailyRate:
                    items = DailyPayments.Where(e => e.DailyRateId == id);
                    break;
                case PayslipItemReportColumnDefinitionType.AdditionType:
                    var additionType = Context.AdditionTypes.FirstOrDefault(e => e.Id == id);
                    items = Additions.Where(e => additionType != null && e.Description == additionType.Name);
                    break;
                case PayslipItemReportColumnDefinitionType.DeductionType:
                    var deductionType = Context.DeductionTypes.FirstOrDefault(e => e.Id == id);
                    items = Deductions.Where(e => deductionType != null && e.Description == deductionType.Name);
                    break;
                case PayslipItemReportColumnDefinitionType.PensionScheme:
                    items = PensionSchemeDeductions.Where(e => e.PensionSchemeId == id);
                    break;
                default:
                    items = SavingsSchemeTransactions.Where(e => e.SavingsSchemeId == id);
                    break;
            }

            decimal sum = 0m;
            foreach (object item in items)
            {
                object value = item.GetType().GetProperty(parts[2], BindingFlags.Public | BindingFlags.Instance)?.GetValue(item);
                if (value != null)
                {
                    sum += Convert.ToDecimal(value);
                }
            }

            return _queryCache[query] = sum;
        }
    }
}
