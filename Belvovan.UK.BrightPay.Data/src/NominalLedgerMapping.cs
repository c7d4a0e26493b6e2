/*
 * Builds the journal lines for this mapping by walking every closed payslip whose pay date falls
 * in the requested range. For each payslip it posts one base entry per ledger category: gross
 * wages, PAYE, NIC, student loans, attachment orders, other deductions, net pay, employee
 * pensions, employer NIC and employer pensions. Matching variation items then split amounts off
 * those base entries into separate lines keyed by pay period type, director status, department or
 * named pay item. Custom items are appended afterwards. An optional rollup pass then merges lines
 * that share a date or a reference. Finally, merged and zero-amount lines are dropped before the
 * list is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity.Core.Objects.DataClasses;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A class that represets a set of exportable <see cref="JournalEntry" />s.
    /// </summary>
    public partial class NominalLedgerMapping : EntityObject, IHasCollectionTracking, INotifyAfterAdded, INotifyAfterDeleted, IWithAttributes, IWithAttributesProtected, IWithIrrevertableProperties
    {
        /// <summary>
        /// Generates the <see cref="JournalEntry" />s that belong to this set of exportable entries for the specified date range.
        /// </summary>
        public List<JournalEntry> GetJournalEntries(Entities context, DateTime fromDate, DateTime toDate)
        {
            // Collects every line in the order it is produced. The rollup pass later relies on
            // that order, nulling merged slots in place before they are removed at the end.
            var journalEntries = new List<JournalEntry>();
            // Only closed payslips that have a pay date inside the inclusive range are taken.
            // ToList runs the query first, so the ordering by pay date, then employee Name, then
            // Surname happens in memory. Date order matters: the rollup loop stops scanning
            // forward at the first entry with a different date.
            var payslips = context.Payslips.Where(e => !e.IsOpen && e.PayDate.HasValue && e.PayDate.Value >= fromDate && e.PayDate.Value <= toDate).ToList().OrderBy(e => e.PayDate).ThenBy(e => e.Employee.Name).ThenBy(e => e.Employee.Surname);
            // When no payslip matches, the method returns an empty list straight away. In that
            // case custom items are never added, no rollup runs, and _currentDelta and IsUsed are
            // left untouched.
            var any = payslips.Any();
            if (!any) return journalEntries;
            foreach (var payslip in payslips)
            {
                // PayDate is known to have a value here because the query above filtered on
                // PayDate.HasValue.
                var date = payslip.PayDate.Value;
                // Each line created for this payslip carries the pay date and the employee's
                // FullName.
                var name = payslip.Employee.FullName;
                // Created lazily at the first department-level gross wages variation. It maps a
                // department id to that department's variation entry, so later item-level
                // variations for the same department can be taken from it rather than from the
                // base entry.
                Dictionary<long, JournalEntry> journalEntryByDepartmentIdForWages = null;
                // The base gross wages amount is GrossPay plus non-liable additions plus
                // before-liability deductions; for example 2000 + 50 + 100 gives 2150. The entry
                // returned by AddEntry is the one that the variations below read through Amount
                // and pass their entries to through Subtract.
                var wagesJournalEntry = AddEntry(journalEntries, JournalEntry.Create(date, name, payslip.GrossPay + payslip.SumOfNonLiableAdditions + payslip.SumOfBeforeLiabilityDeductions, GetBasicNominalLedgerItem(NominalLedgerItemType.GrossWages), GetTrackingOptionName(payslip)));
                // Gross wages variations are only considered when the base amount is non-zero. The
                // PAYE, NIC, loans, attachment order, net pay and employer NIC sections below have
                // no such guard.
                if (wagesJournalEntry.Amount != decimal.Zero)
                {
                    // Becomes true once a non-fallback variation has produced an entry. From then
                    // on, fallback variations are skipped, so a fallback only applies when no
                    // specific variation matched first.
                    var done = false;
                    // Maps an item key prefix to true once its catch-all ("_$ANY$_") variation has
                    // run. Any later variation with the same prefix is then skipped.
                    var itemKeysUsed = new Dictionary<string, bool>();
                    // Maps an item key prefix to the running total taken by specifically named
                    // variations. The catch-all variation for that prefix subtracts this total, so
                    // it only takes the remainder.
                    var itemKeysValueUsed = new Dictionary<string, decimal>();
                    // Variations are handled in the order GetVariationItems yields them. That
                    // order decides both the fallback behaviour and how the catch-all remainder
                    // comes out.
                    foreach (var variationItem in GetVariationItems(payslip, NominalLedgerItemType.GrossWages))
                    {
                        // A fallback is skipped only after a non-fallback entry has actually been
                        // posted, because done is set only after a non-zero entry is added.
                        if (variationItem.IsFallback && done) continue;

                        decimal value;
                        string variationTrackingOptionName;
                        long? variationDepartmentId;
                        bool departmentCalculateTaxation;

                        // Reset on every iteration. A variation that matches no rule below keeps
                        // value at zero and is dropped by the zero check.
                        value = decimal.Zero;
                        variationTrackingOptionName = null;
                        variationDepartmentId = null;
                        departmentCalculateTaxation = false;

                        // A period-type filter that does not match the payslip's period type skips
                        // the variation. A match takes the whole current base amount, and a later
                        // branch may still overwrite that value.
                        if (variationItem.PeriodTypeId.HasValue)
                        {
                            // Compared against the payslip's Period.PeriodTypeId.
                            if (variationItem.PeriodTypeId.Value != payslip.Period.PeriodTypeId) continue;
                            value = wagesJournalEntry.Amount;
                        }
                        // A director filter works the same way as the period-type filter: a
                        // mismatch skips the variation, and a match takes the whole current base
                        // amount.
                        if (variationItem.IsDirector.HasValue)
                        {
                            if (variationItem.IsDirector.Value != payslip.IsDirector) continue;
                            value = wagesJournalEntry.Amount;
                        }
                        // A department variation is skipped when the payslip has no association
                        // with that department. Because of this, the FirstOrDefault lookups
                        // further down in this loop always find an association.
                        if (variationItem.DepartmentId.HasValue && !payslip.DepartmentAssociations.Any(e => e.DepartmentId == variationItem.DepartmentId.Value))
                        {
                            continue;
                        }
                        // The name fields are checked as an else-if chain. Only the first non-null
                        // one of period, daily, hourly, piece, statutory, addition and savings
                        // scheme is used. The plain department branch runs only when all of them
                        // are null.
                        if (variationItem.PeriodRateName != null)
                        {
                            // With a department, only the "_$ANY$_" period rate name produces a
                            // value. Any other name sets nothing here, leaving value as set by the
                            // period-type or director filter, or zero.
                            if (variationItem.DepartmentId.HasValue)
                            {
                                if (string.Equals(variationItem.PeriodRateName, "_$ANY$_"))
                                {
                                    // Joins this payslip's period payments to the context's
                                    // department association rows and keeps the rows for the
                                    // variation's department, together with each row's weighting.
                                    var periodPayments = (from p in payslip.PeriodPayments
                                                          join d in context.PeriodPaymentDepartmentAssociations on p.Id equals d.PeriodPaymentId
                                                          let a = new { p, d }
                                                          where a.d.DepartmentId == variationItem.DepartmentId.Value
                                                          select new { PayslipItem = a.p, a.d.Weighting });
                                    // No weighted period payments for this department means no
                                    // entry.
                                    if (!periodPayments.Any()) continue;
                                    // The department's share is the sum of amount times weighting.
                                    // For example, 300 at weighting 0.5 plus 100 at weighting 1
                                    // gives 250. That sum is passed to
                                    // RoundDynamicDepartmentalValue with a "GrossWages/<rate
                                    // name>" key.
                                    value = RoundDynamicDepartmentalValue(periodPayments.Sum(e => e.PayslipItem.Amount * e.Weighting), string.Format("{0}/{1}", NominalLedgerItemType.GrossWages, variationItem.PeriodRateName));
                                    // The department's name becomes the tracking option for the
                                    // entry. The null-conditional operator yields null if no
                                    // association matches, and the base entry's tracking name
                                    // would then be used instead.
                                    variationTrackingOptionName = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value)?.Department.Name;
                                    // Recording the department id lets the routing step below
                                    // subtract this entry from a department-level entry for the
                                    // same department, if one was stored earlier.
                                    variationDepartmentId = variationItem.DepartmentId.Value;
                                }
                            }
                            else if (string.Equals(variationItem.PeriodRateName, "_$ANY$_"))
                            {
                                // Without a department, the catch-all takes every period payment
                                // on the payslip, unweighted.
                                var periodPayments = payslip.PeriodPayments;
                                if (!periodPayments.Any()) continue;
                                value = periodPayments.Sum(e => e.Amount);
                                // SetTrackingOptionNameFromItems is given the base entry's
                                // tracking name and the payments, and may fill
                                // variationTrackingOptionName through the ref parameter. If it
                                // stays null, the entry later falls back to the base tracking
                                // name.
                                SetTrackingOptionNameFromItems(wagesJournalEntry.TrackingOptionName, periodPayments, ref variationTrackingOptionName);
                                // GetSingleFullyWeightedDepartmentId supplies the department id
                                // used for routing. A null result sends the entry to the base
                                // gross wages entry.
                                variationDepartmentId = GetSingleFullyWeightedDepartmentId(periodPayments);
                            }
                        }
                        else if (variationItem.DailyRateName != null)
                        {
                            string itemKeyToUse;
                            // Daily variations share bookkeeping through the part of
                            // GrossWagesItemKey that StringUtilities.SubstringBefore returns for
                            // ":", so named and catch-all daily variations with the same prefix
                            // are tracked together.
                            itemKeyToUse = StringUtilities.SubstringBefore(variationItem.GrossWagesItemKey, ":", StringComparison.Ordinal);
                            // Once the catch-all for this prefix has run, every later daily
                            // variation with the same prefix is ignored.
                            if (itemKeysUsed.ContainsKey(itemKeyToUse) && itemKeysUsed[itemKeyToUse]) continue;
                            if (variationItem.DepartmentId.HasValue)
                            {
                                // The catch-all keeps every daily payment linked to the
                                // department. A named rate keeps only payments whose Description
                                // equals the name, ignoring case. Both forms carry the
                                // association's weighting.
                                var dailyPayments = string.Equals(variationItem.DailyRateName, "_$ANY$_")
                                    ? (from p in payslip.DailyPayments
                                       join d in context.DailyPaymentDepartmentAssociations on p.Id equals d.DailyPaymentId
                                       let a = new { p, d }
                                       where a.d.DepartmentId == variationItem.DepartmentId.Value
                                       select new { PayslipItem = a.p, a.d.Weighting }) :
                                    (from p in payslip.DailyPayments
                                     join d in context.DailyPaymentDepartmentAssociations on p.Id equals d.DailyPaymentId
                                     let a = new { p, d }
                                     where string.Equals(a.p.Description, variationItem.DailyRateName, StringComparison.OrdinalIgnoreCase) && a.d.DepartmentId == variationItem.DepartmentId.Value
                                     select new { PayslipItem = a.p, a.d.Weighting });
                                // If no daily payment matches, the variation is skipped and its
                                // prefix total stays unchanged.
                                if (!dailyPayments.Any()) continue;
                                // The weighted sum is rounded through
                                // RoundDynamicDepartmentalValue with a "GrossWages/<daily rate
                                // name>" key.
                                value = RoundDynamicDepartmentalValue(dailyPayments.Sum(e => e.PayslipItem.Amount * e.Weighting), string.Format("{0}/{1}", NominalLedgerItemType.GrossWages, variationItem.DailyRateName));
                                variationTrackingOptionName = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value)?.Department.Name;
                                variationDepartmentId = variationItem.DepartmentId.Value;
                            }
                            else
                            {
                                // Without a department, a named rate filters daily payments by
                                // Description, ignoring case, and the catch-all takes them all.
                                // Amounts are summed without weighting.
                                var dailyPayments = string.Equals(variationItem.DailyRateName, "_$ANY$_")
                                    ? payslip.DailyPayments
                                    : (from e in payslip.DailyPayments
                                       where string.Equals(e.Description, variationItem.DailyRateName, StringComparison.OrdinalIgnoreCase)
                                       select e);
                                if (!dailyPayments.Any()) continue;
                                value = dailyPayments.Sum(e => e.Amount);
                                SetTrackingOptionNameFromItems(wagesJournalEntry.TrackingOptionName, dailyPayments, ref variationTrackingOptionName);
                                variationDepartmentId = GetSingleFullyWeightedDepartmentId(dailyPayments);
                            }

                            // A named variation adds its value to the prefix total. For example,
                            // named rates of 120 and 80 leave 200 against the prefix.
                            if (!string.Equals(variationItem.DailyRateName, "_$ANY$_"))
                            {
                                if (!itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    itemKeysValueUsed[itemKeyToUse] = decimal.Zero;
                                }
                                itemKeysValueUsed[itemKeyToUse] += value;
                            }
                            else
                            {
                                // The catch-all takes what the named variations left. With a
                                // catch-all sum of 500 and 200 already taken, it posts 300. If the
                                // catch-all comes before the named ones, nothing is subtracted,
                                // and the named ones are then skipped by the check above.
                                if (itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    value -= itemKeysValueUsed[itemKeyToUse];
                                }
                                // Marking the prefix closes it, so no later variation sharing the
                                // prefix can post against it.
                                itemKeysUsed[itemKeyToUse] = true;
                            }
                        }
                        else if (variationItem.HourlyRateName != null)
                        {
                            string itemKeyToUse;
                            itemKeyToUse = StringUtilities.SubstringBefore(variationItem.GrossWagesItemKey, ":", StringComparison.Ordinal);
                            // Hourly variations follow the same prefix rules as daily ones, using
                            // the same GrossWagesItemKey prefix and the same two dictionaries.
                            if (itemKeysUsed.ContainsKey(itemKeyToUse) && itemKeysUsed[itemKeyToUse]) continue;
                            if (variationItem.DepartmentId.HasValue)
                            {
                                // Named hourly rates match the payment Description, ignoring case.
                                // The weighting comes from the hourly payment department
                                // association rows.
                                var hourlyPayments = string.Equals(variationItem.HourlyRateName, "_$ANY$_")
                                    ? (from p in payslip.HourlyPayments
                                       join d in context.HourlyPaymentDepartmentAssociations on p.Id equals d.HourlyPaymentId
                                       let a = new { p, d }
                                       where a.d.DepartmentId == variationItem.DepartmentId.Value
                                       select new { PayslipItem = a.p, a.d.Weighting }) :
                                    (from p in payslip.HourlyPayments
                                     join d in context.HourlyPaymentDepartmentAssociations on p.Id equals d.HourlyPaymentId
                                     let a = new { p, d }
                                     where string.Equals(a.p.Description, variationItem.HourlyRateName, StringComparison.OrdinalIgnoreCase) && a.d.DepartmentId == variationItem.DepartmentId.Value
                                     select new { PayslipItem = a.p, a.d.Weighting });
                                if (!hourlyPayments.Any()) continue;
                                // The weighted hourly sum is rounded with a "GrossWages/<hourly
                                // rate name>" key.
                                value = RoundDynamicDepartmentalValue(hourlyPayments.Sum(e => e.PayslipItem.Amount * e.Weighting), string.Format("{0}/{1}", NominalLedgerItemType.GrossWages, variationItem.HourlyRateName));
                                variationTrackingOptionName = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value)?.Department.Name;
                                variationDepartmentId = variationItem.DepartmentId.Value;
                            }
                            else
                            {
                                // Without a department, hourly payments are filtered by
                                // Description and summed without weighting.
                                var hourlyPayments = string.Equals(variationItem.HourlyRateName, "_$ANY$_")
                                    ? payslip.HourlyPayments
                                    : (from e in payslip.HourlyPayments
                                       where string.Equals(e.Description, variationItem.HourlyRateName, StringComparison.OrdinalIgnoreCase)
                                       select e);
                                if (!hourlyPayments.Any()) continue;
                                value = hourlyPayments.Sum(e => e.Amount);
                                SetTrackingOptionNameFromItems(wagesJournalEntry.TrackingOptionName, hourlyPayments, ref variationTrackingOptionName);
                                variationDepartmentId = GetSingleFullyWeightedDepartmentId(hourlyPayments);
                            }

                            // The same prefix-total and catch-all remainder handling as for daily
                            // rates, applied to the hourly value.
                            if (!string.Equals(variationItem.HourlyRateName, "_$ANY$_"))
                            {
                                if (!itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    itemKeysValueUsed[itemKeyToUse] = decimal.Zero;
                                }
                                itemKeysValueUsed[itemKeyToUse] += value;
                            }
                            else
                            {
                                if (itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    value -= itemKeysValueUsed[itemKeyToUse];
                                }
                                itemKeysUsed[itemKeyToUse] = true;
                            }
                        }
                        else if (variationItem.PieceRateName != null)
                        {
                            string itemKeyToUse;
                            // Piece-rate variations use the same prefix bookkeeping as the other
                            // gross wages item kinds.
                            itemKeyToUse = StringUtilities.SubstringBefore(variationItem.GrossWagesItemKey, ":", StringComparison.Ordinal);
                            if (itemKeysUsed.ContainsKey(itemKeyToUse) && itemKeysUsed[itemKeyToUse]) continue;
                            if (variationItem.DepartmentId.HasValue)
                            {
                                // Piece payments are matched through their PieceRate's Name rather
                                // than a description. A payment with no PieceRate yields a null
                                // name, which matches no non-null variation name.
                                var piecePayments = string.Equals(variationItem.PieceRateName, "_$ANY$_")
                                    ? (from p in payslip.PiecePayments
                                       join d in context.PiecePaymentDepartmentAssociations on p.Id equals d.PiecePaymentId
                                       let a = new { p, d }
                                       where a.d.DepartmentId == variationItem.DepartmentId.Value
                                       select new { PayslipItem = a.p, a.d.Weighting }) :
                                    (from p in payslip.PiecePayments
                                     join d in context.PiecePaymentDepartmentAssociations on p.Id equals d.PiecePaymentId
                                     let a = new { p, d }
                                     where string.Equals(a.p.PieceRate?.Name, variationItem.PieceRateName, StringComparison.OrdinalIgnoreCase) && a.d.DepartmentId == variationItem.DepartmentId.Value
                                     select new { PayslipItem = a.p, a.d.Weighting });
                                if (!piecePayments.Any()) continue;
                                // The weighted piece payment sum is rounded with a
                                // "GrossWages/<piece rate name>" key.
                                value = RoundDynamicDepartmentalValue(piecePayments.Sum(e => e.PayslipItem.Amount * e.Weighting), string.Format("{0}/{1}", NominalLedgerItemType.GrossWages, variationItem.PieceRateName));
                                variationTrackingOptionName = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value)?.Department.Name;
                                variationDepartmentId = variationItem.DepartmentId.Value;
                            }
                            else
                            {
                                // Without a department, piece payments are filtered by PieceRate
                                // name and summed without weighting.
                                var piecePayments = string.Equals(variationItem.PieceRateName, "_$ANY$_")
                                    ? payslip.PiecePayments
                                    : (from e in payslip.PiecePayments
                                       where string.Equals(e.PieceRate?.Name, variationItem.PieceRateName, StringComparison.OrdinalIgnoreCase)
                                       select e);
                                if (!piecePayments.Any()) continue;
                                value = piecePayments.Sum(e => e.Amount);
                                SetTrackingOptionNameFromItems(wagesJournalEntry.TrackingOptionName, piecePayments, ref variationTrackingOptionName);
                                variationDepartmentId = GetSingleFullyWeightedDepartmentId(piecePayments);
                            }

                            // The same prefix-total and catch-all remainder handling, applied to
                            // the piece-rate value.
                            if (!string.Equals(variationItem.PieceRateName, "_$ANY$_"))
                            {
                                if (!itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    itemKeysValueUsed[itemKeyToUse] = decimal.Zero;
                                }
                                itemKeysValueUsed[itemKeyToUse] += value;
                            }
                            else
                            {
                                if (itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    value -= itemKeysValueUsed[itemKeyToUse];
                                }
                                itemKeysUsed[itemKeyToUse] = true;
                            }
                        }
                        else if (variationItem.StatutoryPayName != null)
                        {
                            string itemKeyToUse;
                            // Statutory pay variations share the prefix bookkeeping. Unlike the
                            // other item kinds, they skip nothing when no items exist, because the
                            // value is read straight from a property.
                            itemKeyToUse = StringUtilities.SubstringBefore(variationItem.GrossWagesItemKey, ":", StringComparison.Ordinal);
                            if (itemKeysUsed.ContainsKey(itemKeyToUse) && itemKeysUsed[itemKeyToUse]) continue;
                            if (variationItem.DepartmentId.HasValue)
                            {
                                // The department check earlier in the loop guarantees that this
                                // lookup finds an association.
                                var departmentAssociation = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value);
                                // The catch-all reads the association's SumOfStatutoryPay. A named
                                // variation reads the association property with that exact name
                                // through reflection. The name must be a decimal property of
                                // PayslipDepartmentAssociation, otherwise GetProperty or the cast
                                // fails.
                                value = string.Equals(variationItem.StatutoryPayName, "_$ANY$_")
                                            ? departmentAssociation.SumOfStatutoryPay
                                            : (decimal)typeof(PayslipDepartmentAssociation).GetProperty(variationItem.StatutoryPayName).GetValue(departmentAssociation);
                                // The tracking option becomes the department name, the same as in
                                // the other department branches.
                                variationTrackingOptionName = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value)?.Department.Name;
                                variationDepartmentId = variationItem.DepartmentId.Value;
                            }
                            else
                            {
                                // Without a department, the value is read from Payslip itself:
                                // SumOfStatutoryPay for the catch-all, or the decimal property
                                // with the given name. No tracking name or department id is set
                                // here, so the entry goes against the base gross wages entry.
                                value = string.Equals(variationItem.StatutoryPayName, "_$ANY$_")
                                            ? payslip.SumOfStatutoryPay
                                            : (decimal)typeof(Payslip).GetProperty(variationItem.StatutoryPayName).GetValue(payslip);
                            }

                            // Statutory values feed the same prefix totals and catch-all remainder
                            // as the other item kinds.
                            if (!string.Equals(variationItem.StatutoryPayName, "_$ANY$_"))
                            {
                                if (!itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    itemKeysValueUsed[itemKeyToUse] = decimal.Zero;
                                }
                                itemKeysValueUsed[itemKeyToUse] += value;
                            }
                            else
                            {
                                if (itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    value -= itemKeysValueUsed[itemKeyToUse];
                                }
                                itemKeysUsed[itemKeyToUse] = true;
                            }
                        }
                        else if (variationItem.AdditionName != null)
                        {
                            string itemKeyToUse;
                            // Addition variations use the same prefix rules as the other gross
                            // wages item kinds.
                            itemKeyToUse = StringUtilities.SubstringBefore(variationItem.GrossWagesItemKey, ":", StringComparison.Ordinal);
                            if (itemKeysUsed.ContainsKey(itemKeyToUse) && itemKeysUsed[itemKeyToUse]) continue;
                            if (variationItem.DepartmentId.HasValue)
                            {
                                // Additions are matched by Description, ignoring case. In the
                                // department form, each addition's weighting comes from its
                                // department association row.
                                var additions = string.Equals(variationItem.AdditionName, "_$ANY$_")
                                    ? (from p in payslip.Additions
                                       join d in context.AdditionDepartmentAssociations on p.Id equals d.AdditionId
                                       let a = new { p, d }
                                       where a.d.DepartmentId == variationItem.DepartmentId.Value
                                       select new { PayslipItem = a.p, a.d.Weighting }) :
                                    (from p in payslip.Additions
                                     join d in context.AdditionDepartmentAssociations on p.Id equals d.AdditionId
                                     let a = new { p, d }
                                     where string.Equals(a.p.Description, variationItem.AdditionName, StringComparison.OrdinalIgnoreCase) && a.d.DepartmentId == variationItem.DepartmentId.Value
                                     select new { PayslipItem = a.p, a.d.Weighting });
                                if (!additions.Any()) continue;
                                // The weighted addition sum is rounded with a
                                // "GrossWages/<addition name>" key.
                                value = RoundDynamicDepartmentalValue(additions.Sum(e => e.PayslipItem.Amount * e.Weighting), string.Format("{0}/{1}", NominalLedgerItemType.GrossWages, variationItem.AdditionName));
                                variationTrackingOptionName = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value)?.Department.Name;
                                variationDepartmentId = variationItem.DepartmentId.Value;
                            }
                            else
                            {
                                // Without a department, additions are filtered by Description and
                                // summed without weighting.
                                var additions = string.Equals(variationItem.AdditionName, "_$ANY$_")
                                    ? payslip.Additions
                                    : (from e in payslip.Additions
                                       where string.Equals(e.Description, variationItem.AdditionName, StringComparison.OrdinalIgnoreCase)
                                       select e);
                                if (!additions.Any()) continue;
                                value = additions.Sum(e => e.Amount);
                                SetTrackingOptionNameFromItems(wagesJournalEntry.TrackingOptionName, additions, ref variationTrackingOptionName);
                                variationDepartmentId = GetSingleFullyWeightedDepartmentId(additions);
                            }

                            // The addition value feeds the same prefix totals and catch-all
                            // remainder.
                            if (!string.Equals(variationItem.AdditionName, "_$ANY$_"))
                            {
                                if (!itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    itemKeysValueUsed[itemKeyToUse] = decimal.Zero;
                                }
                                itemKeysValueUsed[itemKeyToUse] += value;
                            }
                            else
                            {
                                if (itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    value -= itemKeysValueUsed[itemKeyToUse];
                                }
                                itemKeysUsed[itemKeyToUse] = true;
                            }
                        }
                        else if (variationItem.SavingsSchemeName != null)
                        {
                            string itemKeyToUse;
                            // Savings scheme variations under gross wages share the prefix
                            // bookkeeping.
                            itemKeyToUse = StringUtilities.SubstringBefore(variationItem.GrossWagesItemKey, ":", StringComparison.Ordinal);
                            if (itemKeysUsed.ContainsKey(itemKeyToUse) && itemKeysUsed[itemKeyToUse]) continue;
                            if (variationItem.DepartmentId.HasValue)
                            {
                                // Transactions are matched by their SavingsScheme's Name. A
                                // transaction with no scheme does not match a named variation.
                                var savingsSchemeTransactions = string.Equals(variationItem.SavingsSchemeName, "_$ANY$_")
                                    ? (from p in payslip.SavingsSchemeTransactions
                                       join d in context.SavingsSchemeTransactionDepartmentAssociations on p.Id equals d.SavingsSchemeTransactionId
                                       let a = new { p, d }
                                       where a.d.DepartmentId == variationItem.DepartmentId.Value
                                       select new { PayslipItem = a.p, a.d.Weighting }) :
                                    (from p in payslip.SavingsSchemeTransactions
                                     join d in context.SavingsSchemeTransactionDepartmentAssociations on p.Id equals d.SavingsSchemeTransactionId
                                     let a = new { p, d }
                                     where string.Equals(a.p.SavingsScheme?.Name, variationItem.SavingsSchemeName, StringComparison.OrdinalIgnoreCase) && a.d.DepartmentId == variationItem.DepartmentId.Value
                                     select new { PayslipItem = a.p, a.d.Weighting });
                                if (!savingsSchemeTransactions.Any()) continue;
                                // Under gross wages, a savings scheme contributes its
                                // TotalWithdrawl weighted by department. The other deductions
                                // section below uses EmployeeContributionAmount instead.
                                value = RoundDynamicDepartmentalValue(savingsSchemeTransactions.Sum(e => e.PayslipItem.TotalWithdrawl * e.Weighting), string.Format("{0}/{1}", NominalLedgerItemType.GrossWages, variationItem.SavingsSchemeName));
                                variationTrackingOptionName = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value)?.Department.Name;
                                variationDepartmentId = variationItem.DepartmentId.Value;
                            }
                            else
                            {
                                var savingsSchemeTransactions = string.Equals(variationItem.SavingsSchemeName, "_$ANY$_")
                                    ? payslip.SavingsSchemeTransactions
                                    : (from e in payslip.SavingsSchemeTransactions
                                       where string.Equals(e.SavingsScheme?.Name, variationItem.SavingsSchemeName, StringComparison.OrdinalIgnoreCase)
                                       select e);
                                if (!savingsSchemeTransactions.Any()) continue;
                                // Without a department, TotalWithdrawl is summed without
                                // weighting.
                                value = savingsSchemeTransactions.Sum(e => e.TotalWithdrawl);
                                SetTrackingOptionNameFromItems(wagesJournalEntry.TrackingOptionName, savingsSchemeTransactions, ref variationTrackingOptionName);
                                variationDepartmentId = GetSingleFullyWeightedDepartmentId(savingsSchemeTransactions);
                            }

                            // The withdrawal value feeds the same prefix totals and catch-all
                            // remainder.
                            if (!string.Equals(variationItem.SavingsSchemeName, "_$ANY$_"))
                            {
                                if (!itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    itemKeysValueUsed[itemKeyToUse] = decimal.Zero;
                                }
                                itemKeysValueUsed[itemKeyToUse] += value;
                            }
                            else
                            {
                                if (itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    value -= itemKeysValueUsed[itemKeyToUse];
                                }
                                itemKeysUsed[itemKeyToUse] = true;
                            }
                        }
                        else if (variationItem.DepartmentId.HasValue)
                        {
                            // The department check earlier in the loop means this lookup always
                            // finds an association.
                            var departmentAssociation = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value);
                            if (departmentAssociation != null)
                            {
                                // Calculate is called before the department totals are read, so
                                // the totals reflect this payslip.
                                departmentAssociation.Calculate();
                                // Gross wages for the department use the same formula as the base
                                // entry: gross pay plus non-liable additions plus before-liability
                                // deductions.
                                value = departmentAssociation.GrossPay + departmentAssociation.SumOfNonLiableAdditions + departmentAssociation.SumOfBeforeLiabilityDeductions;
                                variationTrackingOptionName = departmentAssociation.Department.Name;
                                variationDepartmentId = variationItem.DepartmentId.Value;
                                // This flag marks the entry as a department-level entry. The
                                // routing below stores it in the dictionary so later item
                                // variations for the same department can come out of it.
                                departmentCalculateTaxation = true;
                            }
                        }

                        // A zero value posts nothing and does not set done, so a fallback can
                        // still apply.
                        if (value == decimal.Zero) continue;
                        // The variation entry uses the variation's own tracking option name if one
                        // was set, otherwise the base entry's.
                        var je = JournalEntry.Create(date, name, value, this, variationItem, variationTrackingOptionName ?? wagesJournalEntry.TrackingOptionName);
                        // Item-level entries, which have a department but are not
                        // department-level, go against a department-level entry stored earlier for
                        // the same department. For example, if a department's gross of 1000 was
                        // posted first, a 200 bonus in that department is taken from that entry
                        // rather than from the base entry.
                        if (variationDepartmentId.HasValue && !departmentCalculateTaxation && journalEntryByDepartmentIdForWages != null && journalEntryByDepartmentIdForWages.ContainsKey(variationDepartmentId.Value))
                        {
                            journalEntryByDepartmentIdForWages[variationDepartmentId.Value].Subtract(je);
                        }
                        else
                        {
                            // Everything else goes against the base gross wages entry. This
                            // includes department-level entries, entries with no department, and
                            // item entries whose department-level entry has not been stored yet.
                            wagesJournalEntry.Subtract(je);
                        }
                        // Only department-level entries are stored. A second department-level
                        // entry for the same department replaces the first in the dictionary.
                        if (variationDepartmentId.HasValue && departmentCalculateTaxation)
                        {
                            if (journalEntryByDepartmentIdForWages == null)
                            {
                                journalEntryByDepartmentIdForWages = new Dictionary<long, JournalEntry>();
                            }
                            journalEntryByDepartmentIdForWages[variationDepartmentId.Value] = je;
                        }

                        // The variation entry is appended after the base entry and any earlier
                        // variations.
                        AddEntry(journalEntries, je);
                        // Only non-fallback entries set done. A fallback entry can be followed by
                        // further fallbacks, but not by nothing else.
                        done |= !variationItem.IsFallback;
                    }
                }

                // The PAYE base entry takes the payslip's Tax. Its variations run even when the
                // tax is zero, but they take the base amount at that moment, and zero values are
                // skipped.
                var taxJournalEntry = AddEntry(journalEntries, JournalEntry.Create(date, name, payslip.Tax, GetBasicNominalLedgerItem(NominalLedgerItemType.Paye), GetTrackingOptionName(payslip)));
                {
                    var done = false;
                    foreach (var variationItem in GetVariationItems(payslip, NominalLedgerItemType.Paye))
                    {
                        // The same fallback rule as for gross wages applies.
                        if (variationItem.IsFallback && done) continue;

                        decimal value;
                        string variationTrackingOptionName;

                        value = decimal.Zero;
                        variationTrackingOptionName = null;

                        // Period-type and director filters either skip the variation or take the
                        // whole current PAYE amount. Each earlier variation that ran Subtract on
                        // the base entry may have changed that amount.
                        if (variationItem.PeriodTypeId.HasValue)
                        {
                            if (variationItem.PeriodTypeId.Value != payslip.Period.PeriodTypeId) continue;
                            value = taxJournalEntry.Amount;
                        }
                        if (variationItem.IsDirector.HasValue)
                        {
                            if (variationItem.IsDirector.Value != payslip.IsDirector) continue;
                            value = taxJournalEntry.Amount;
                        }
                        // In the PAYE section, a department variation takes the department's
                        // calculated Tax and names the entry after the department. A missing
                        // association skips it.
                        if (variationItem.DepartmentId.HasValue)
                        {
                            var departmentAssociation = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value);
                            if (departmentAssociation == null) continue;
                            // Calculate runs before Tax is read from the association.
                            departmentAssociation.Calculate();
                            value = departmentAssociation.Tax;
                            variationTrackingOptionName = departmentAssociation.Department.Name;
                        }

                        if (value == decimal.Zero) continue;
                        var je = JournalEntry.Create(date, name, value, this, variationItem, variationTrackingOptionName ?? taxJournalEntry.TrackingOptionName);
                        // PAYE variations always go against the base PAYE entry. This section
                        // keeps no department dictionary.
                        taxJournalEntry.Subtract(je);
                        AddEntry(journalEntries, je);
                        done |= !variationItem.IsFallback;
                    }
                }

                // The NIC base entry adds employer NI to employee NI after refund.
                var nicJournalEntry = AddEntry(journalEntries, JournalEntry.Create(date, name, payslip.EmployerNIContribution + payslip.EmployeeNIContributionMinusRefund, GetBasicNominalLedgerItem(NominalLedgerItemType.TotalNic), GetTrackingOptionName(payslip)));
                {
                    var done = false;
                    foreach (var variationItem in GetVariationItems(payslip, NominalLedgerItemType.TotalNic))
                    {
                        if (variationItem.IsFallback && done) continue;

                        decimal value;
                        string variationTrackingOptionName;

                        value = decimal.Zero;
                        variationTrackingOptionName = null;

                        if (variationItem.PeriodTypeId.HasValue)
                        {
                            if (variationItem.PeriodTypeId.Value != payslip.Period.PeriodTypeId) continue;
                            value = nicJournalEntry.Amount;
                        }
                        if (variationItem.IsDirector.HasValue)
                        {
                            if (variationItem.IsDirector.Value != payslip.IsDirector) continue;
                            value = nicJournalEntry.Amount;
                        }
                        // A department NIC variation takes the department's employer plus
                        // employee-after-refund NI.
                        if (variationItem.DepartmentId.HasValue)
                        {
                            var departmentAssociation = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value);
                            if (departmentAssociation == null) continue;
                            departmentAssociation.Calculate();
                            value = departmentAssociation.EmployerNIContribution + departmentAssociation.EmployeeNIContributionMinusRefund;
                            variationTrackingOptionName = departmentAssociation.Department.Name;
                        }

                        if (value == decimal.Zero) continue;
                        var je = JournalEntry.Create(date, name, value, this, variationItem, variationTrackingOptionName ?? nicJournalEntry.TrackingOptionName);
                        nicJournalEntry.Subtract(je);
                        AddEntry(journalEntries, je);
                        done |= !variationItem.IsFallback;
                    }
                }

                // The loans base entry is the student loan deduction plus the postgraduate loan
                // deduction.
                var loansJournalEntry = AddEntry(journalEntries, JournalEntry.Create(date, name, payslip.StudentLoanDeduction + payslip.PostgraduateLoanDeduction, GetBasicNominalLedgerItem(NominalLedgerItemType.StudentLoan), GetTrackingOptionName(payslip)));
                {
                    var done = false;
                    foreach (var variationItem in GetVariationItems(payslip, NominalLedgerItemType.StudentLoan))
                    {
                        if (variationItem.IsFallback && done) continue;

                        decimal value;
                        string variationTrackingOptionName;

                        value = decimal.Zero;
                        variationTrackingOptionName = null;

                        if (variationItem.PeriodTypeId.HasValue)
                        {
                            if (variationItem.PeriodTypeId.Value != payslip.Period.PeriodTypeId) continue;
                            value = loansJournalEntry.Amount;
                        }
                        if (variationItem.IsDirector.HasValue)
                        {
                            if (variationItem.IsDirector.Value != payslip.IsDirector) continue;
                            value = loansJournalEntry.Amount;
                        }
                        // A department loan variation sums the department's student and
                        // postgraduate loan deductions.
                        if (variationItem.DepartmentId.HasValue)
                        {
                            var departmentAssociation = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value);
                            if (departmentAssociation == null) continue;
                            departmentAssociation.Calculate();
                            value = departmentAssociation.StudentLoanDeduction + departmentAssociation.PostgraduateLoanDeduction;
                            variationTrackingOptionName = departmentAssociation.Department.Name;
                        }

                        if (value == decimal.Zero) continue;
                        var je = JournalEntry.Create(date, name, value, this, variationItem, variationTrackingOptionName ?? loansJournalEntry.TrackingOptionName);
                        loansJournalEntry.Subtract(je);
                        AddEntry(journalEntries, je);
                        done |= !variationItem.IsFallback;
                    }
                }

                // The attachment order base entry is the payslip's total attachment order
                // deductions.
                var attachmentOrdersJournalEntry = AddEntry(journalEntries, JournalEntry.Create(date, name, payslip.SumOfAttachmentOrderDeductions, GetBasicNominalLedgerItem(NominalLedgerItemType.AttachmentOrderDeductions), GetTrackingOptionName(payslip)));
                {
                    var done = false;
                    foreach (var variationItem in GetVariationItems(payslip, NominalLedgerItemType.AttachmentOrderDeductions))
                    {
                        if (variationItem.IsFallback && done) continue;

                        decimal value;
                        string variationTrackingOptionName;

                        value = decimal.Zero;
                        variationTrackingOptionName = null;

                        if (variationItem.PeriodTypeId.HasValue)
                        {
                            if (variationItem.PeriodTypeId.Value != payslip.Period.PeriodTypeId) continue;
                            value = attachmentOrdersJournalEntry.Amount;
                        }
                        if (variationItem.IsDirector.HasValue)
                        {
                            if (variationItem.IsDirector.Value != payslip.IsDirector) continue;
                            value = attachmentOrdersJournalEntry.Amount;
                        }
                        // A department attachment order variation takes the department's
                        // attachment order total.
                        if (variationItem.DepartmentId.HasValue)
                        {
                            var departmentAssociation = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value);
                            if (departmentAssociation == null) continue;
                            departmentAssociation.Calculate();
                            value = departmentAssociation.SumOfAttachmentOrderDeductions;
                            variationTrackingOptionName = departmentAssociation.Department.Name;
                        }

                        if (value == decimal.Zero) continue;
                        var je = JournalEntry.Create(date, name, value, this, variationItem, variationTrackingOptionName ?? attachmentOrdersJournalEntry.TrackingOptionName);
                        attachmentOrdersJournalEntry.Subtract(je);
                        AddEntry(journalEntries, je);
                        done |= !variationItem.IsFallback;
                    }
                }

                // Plays the same role for other deductions as the gross wages department
                // dictionary does for gross wages.
                Dictionary<long, JournalEntry> journalEntryByDepartmentIdForOtherDeductions = null;
                // Other deductions are after-liability deductions less attachment orders, plus
                // before-liability deductions less employee pension. For example, 300 - 50 + 100 -
                // 80 gives 270, which keeps attachment orders and employee pension out of this
                // line because they have their own.
                var otherDeductionsJournalEntry = AddEntry(journalEntries, JournalEntry.Create(date, name, payslip.SumOfAfterLiabilityDeductions - payslip.SumOfAttachmentOrderDeductions + payslip.SumOfBeforeLiabilityDeductions - payslip.TotalEmployeePension, GetBasicNominalLedgerItem(NominalLedgerItemType.OtherDeductions), GetTrackingOptionName(payslip)));
                // As with gross wages, variations here run only when the base amount is non-zero.
                if (otherDeductionsJournalEntry.Amount != decimal.Zero)
                {
                    var done = false;
                    var itemKeysUsed = new Dictionary<string, bool>();
                    var itemKeysValueUsed = new Dictionary<string, decimal>();
                    foreach (var variationItem in GetVariationItems(payslip, NominalLedgerItemType.OtherDeductions))
                    {
                        if (variationItem.IsFallback && done) continue;

                        decimal value;
                        string variationTrackingOptionName;
                        long? variationDepartmentId;
                        bool departmentCalculateTaxation;

                        value = decimal.Zero;
                        variationTrackingOptionName = null;
                        variationDepartmentId = null;
                        departmentCalculateTaxation = false;

                        if (variationItem.PeriodTypeId.HasValue)
                        {
                            if (variationItem.PeriodTypeId.Value != payslip.Period.PeriodTypeId) continue;
                            value = otherDeductionsJournalEntry.Amount;
                        }
                        if (variationItem.IsDirector.HasValue)
                        {
                            if (variationItem.IsDirector.Value != payslip.IsDirector) continue;
                            value = otherDeductionsJournalEntry.Amount;
                        }
                        // A department variation without an association on this payslip is
                        // skipped, so later lookups in this loop find one.
                        if (variationItem.DepartmentId.HasValue && !payslip.DepartmentAssociations.Any(e => e.DepartmentId == variationItem.DepartmentId.Value))
                        {
                            continue;
                        }
                        if (variationItem.DeductionName != null)
                        {
                            string itemKeyToUse;
                            // Deduction variations use the prefix of OtherDeductionsItemKey before
                            // ":", kept in this section's own dictionaries.
                            itemKeyToUse = StringUtilities.SubstringBefore(variationItem.OtherDeductionsItemKey, ":", StringComparison.Ordinal);
                            if (itemKeysUsed.ContainsKey(itemKeyToUse) && itemKeysUsed[itemKeyToUse]) continue;

                            if (variationItem.DepartmentId.HasValue)
                            {
                                // Deductions are matched by Description, ignoring case. In the
                                // department form, each deduction's weighting comes from the
                                // deduction association rows.
                                var deductions = string.Equals(variationItem.DeductionName, "_$ANY$_")
                                        ? (from p in payslip.Deductions
                                           join d in context.DeductionDepartmentAssociations on p.Id equals d.DeductionId
                                           let a = new { p, d }
                                           where a.d.DepartmentId == variationItem.DepartmentId.Value
                                           select new { PayslipItem = a.p, a.d.Weighting }) :
                                        (from p in payslip.Deductions
                                         join d in context.DeductionDepartmentAssociations on p.Id equals d.DeductionId
                                         let a = new { p, d }
                                         where string.Equals(a.p.Description, variationItem.DeductionName, StringComparison.OrdinalIgnoreCase) && a.d.DepartmentId == variationItem.DepartmentId.Value
                                         select new { PayslipItem = a.p, a.d.Weighting });
                                if (!deductions.Any()) continue;
                                // The weighted deduction sum is rounded with an
                                // "OtherDeductions/<deduction name>" key.
                                value = RoundDynamicDepartmentalValue(deductions.Sum(e => e.PayslipItem.Amount * e.Weighting), string.Format("{0}/{1}", NominalLedgerItemType.OtherDeductions, variationItem.DeductionName));
                                variationTrackingOptionName = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value)?.Department.Name;
                                variationDepartmentId = variationItem.DepartmentId.Value;
                            }
                            else
                            {
                                // Without a department, deductions are filtered by Description and
                                // summed without weighting.
                                var deductions = string.Equals(variationItem.DeductionName, "_$ANY$_")
                                    ? payslip.Deductions
                                    : payslip.Deductions.Where(e => string.Equals(e.Description, variationItem.DeductionName, StringComparison.OrdinalIgnoreCase));
                                if (!deductions.Any()) continue;
                                value = deductions.Sum(e => e.Amount);
                                SetTrackingOptionNameFromItems(otherDeductionsJournalEntry.TrackingOptionName, deductions, ref variationTrackingOptionName);
                                variationDepartmentId = GetSingleFullyWeightedDepartmentId(deductions);
                            }

                            // Deduction values feed the prefix totals and catch-all remainder in
                            // the same way as under gross wages.
                            if (!string.Equals(variationItem.DeductionName, "_$ANY$_"))
                            {
                                if (!itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    itemKeysValueUsed[itemKeyToUse] = decimal.Zero;
                                }
                                itemKeysValueUsed[itemKeyToUse] += value;
                            }
                            else
                            {
                                if (itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    value -= itemKeysValueUsed[itemKeyToUse];
                                }
                                itemKeysUsed[itemKeyToUse] = true;
                            }
                        }
                        else if (variationItem.SavingsSchemeName != null)
                        {
                            string itemKeyToUse;
                            // Savings scheme variations here share the OtherDeductionsItemKey
                            // prefix bookkeeping.
                            itemKeyToUse = StringUtilities.SubstringBefore(variationItem.OtherDeductionsItemKey, ":", StringComparison.Ordinal);
                            if (itemKeysUsed.ContainsKey(itemKeyToUse) && itemKeysUsed[itemKeyToUse]) continue;
                            if (variationItem.DepartmentId.HasValue)
                            {
                                var savingsSchemeTransactions = string.Equals(variationItem.SavingsSchemeName, "_$ANY$_")
                                    ? (from p in payslip.SavingsSchemeTransactions
                                       join d in context.SavingsSchemeTransactionDepartmentAssociations on p.Id equals d.SavingsSchemeTransactionId
                                       let a = new { p, d }
                                       where a.d.DepartmentId == variationItem.DepartmentId.Value
                                       select new { PayslipItem = a.p, a.d.Weighting }) :
                                    (from p in payslip.SavingsSchemeTransactions
                                     join d in context.SavingsSchemeTransactionDepartmentAssociations on p.Id equals d.SavingsSchemeTransactionId
                                     let a = new { p, d }
                                     where string.Equals(a.p.SavingsScheme?.Name, variationItem.SavingsSchemeName, StringComparison.OrdinalIgnoreCase) && a.d.DepartmentId == variationItem.DepartmentId.Value
                                     select new { PayslipItem = a.p, a.d.Weighting });
                                if (!savingsSchemeTransactions.Any()) continue;
                                // Here the employee contribution, weighted by department, is
                                // summed. This is the deduction side of the scheme, unlike the
                                // withdrawal used under gross wages.
                                value = RoundDynamicDepartmentalValue(savingsSchemeTransactions.Sum(e => e.PayslipItem.EmployeeContributionAmount * e.Weighting), string.Format("{0}/{1}", NominalLedgerItemType.OtherDeductions, variationItem.SavingsSchemeName));
                                variationTrackingOptionName = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value)?.Department.Name;
                                variationDepartmentId = variationItem.DepartmentId.Value;
                            }
                            else
                            {
                                var savingsSchemeTransactions = string.Equals(variationItem.SavingsSchemeName, "_$ANY$_")
                                    ? payslip.SavingsSchemeTransactions
                                    : (from e in payslip.SavingsSchemeTransactions
                                       where string.Equals(e.SavingsScheme?.Name, variationItem.SavingsSchemeName, StringComparison.OrdinalIgnoreCase)
                                       select e);
                                if (!savingsSchemeTransactions.Any()) continue;
                                // Without a department, EmployeeContributionAmount is summed
                                // without weighting.
                                value = savingsSchemeTransactions.Sum(e => e.EmployeeContributionAmount);
                                SetTrackingOptionNameFromItems(otherDeductionsJournalEntry.TrackingOptionName, savingsSchemeTransactions, ref variationTrackingOptionName);
                                variationDepartmentId = GetSingleFullyWeightedDepartmentId(savingsSchemeTransactions);
                            }

                            // The contribution value feeds the same prefix totals and catch-all
                            // remainder.
                            if (!string.Equals(variationItem.SavingsSchemeName, "_$ANY$_"))
                            {
                                if (!itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    itemKeysValueUsed[itemKeyToUse] = decimal.Zero;
                                }
                                itemKeysValueUsed[itemKeyToUse] += value;
                            }
                            else
                            {
                                if (itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    value -= itemKeysValueUsed[itemKeyToUse];
                                }
                                itemKeysUsed[itemKeyToUse] = true;
                            }
                        }
                        else if (variationItem.DepartmentId.HasValue)
                        {
                            var departmentAssociation = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value);
                            if (departmentAssociation != null)
                            {
                                // Calculate runs before the department's deduction totals are
                                // read.
                                departmentAssociation.Calculate();
                                // The same formula as the base other deductions entry, applied to
                                // the department's totals.
                                value = departmentAssociation.SumOfAfterLiabilityDeductions - departmentAssociation.SumOfAttachmentOrderDeductions + departmentAssociation.SumOfBeforeLiabilityDeductions - departmentAssociation.TotalEmployeePension;
                                variationTrackingOptionName = departmentAssociation.Department.Name;
                                variationDepartmentId = variationItem.DepartmentId.Value;
                                departmentCalculateTaxation = true;
                            }
                        }

                        if (value == decimal.Zero) continue;
                        var je = JournalEntry.Create(date, name, value, this, variationItem, variationTrackingOptionName ?? otherDeductionsJournalEntry.TrackingOptionName);
                        // The routing matches gross wages: item entries for a department whose
                        // department-level entry was stored earlier come out of that entry, and
                        // the rest come out of the base entry.
                        if (variationDepartmentId.HasValue && !departmentCalculateTaxation && journalEntryByDepartmentIdForOtherDeductions != null && journalEntryByDepartmentIdForOtherDeductions.ContainsKey(variationDepartmentId.Value))
                        {
                            journalEntryByDepartmentIdForOtherDeductions[variationDepartmentId.Value].Subtract(je);
                        }
                        else
                        {
                            otherDeductionsJournalEntry.Subtract(je);
                        }
                        // Department-level other deductions entries are stored by department id
                        // for that routing.
                        if (variationDepartmentId.HasValue && departmentCalculateTaxation)
                        {
                            if (journalEntryByDepartmentIdForOtherDeductions == null)
                            {
                                journalEntryByDepartmentIdForOtherDeductions = new Dictionary<long, JournalEntry>();
                            }
                            journalEntryByDepartmentIdForOtherDeductions[variationDepartmentId.Value] = je;
                        }

                        AddEntry(journalEntries, je);
                        done |= !variationItem.IsFallback;
                    }
                }

                // The net pay base entry takes the payslip's Pay.
                var payJournalEntry = AddEntry(journalEntries, JournalEntry.Create(date, name, payslip.Pay, GetBasicNominalLedgerItem(NominalLedgerItemType.NetWages), GetTrackingOptionName(payslip)));
                {
                    var done = false;
                    foreach (var variationItem in GetVariationItems(payslip, NominalLedgerItemType.NetWages))
                    {
                        if (variationItem.IsFallback && done) continue;

                        decimal value;
                        string variationTrackingOptionName;

                        value = decimal.Zero;
                        variationTrackingOptionName = null;

                        if (variationItem.PeriodTypeId.HasValue)
                        {
                            if (variationItem.PeriodTypeId.Value != payslip.Period.PeriodTypeId) continue;
                            value = payJournalEntry.Amount;
                        }
                        if (variationItem.IsDirector.HasValue)
                        {
                            if (variationItem.IsDirector.Value != payslip.IsDirector) continue;
                            value = payJournalEntry.Amount;
                        }
                        // A department net pay variation takes the department's calculated Pay.
                        if (variationItem.DepartmentId.HasValue)
                        {
                            var departmentAssociation = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value);
                            if (departmentAssociation == null) continue;
                            departmentAssociation.Calculate();
                            value = departmentAssociation.Pay;
                            variationTrackingOptionName = departmentAssociation.Department.Name;
                        }

                        if (value == decimal.Zero) continue;
                        var je = JournalEntry.Create(date, name, value, this, variationItem, variationTrackingOptionName ?? payJournalEntry.TrackingOptionName);
                        payJournalEntry.Subtract(je);
                        AddEntry(journalEntries, je);
                        done |= !variationItem.IsFallback;
                    }
                }

                // Plays the same role for employee pensions as the gross wages department
                // dictionary does for gross wages.
                Dictionary<long, JournalEntry> journalEntryByDepartmentIdForEmployeePensions = null;
                // The pension base entry takes the payslip's TotalPension. Its variations run only
                // when this is non-zero.
                var employeePensionsJournalEntry = AddEntry(journalEntries, JournalEntry.Create(date, name, payslip.TotalPension, GetBasicNominalLedgerItem(NominalLedgerItemType.TotalPension), GetTrackingOptionName(payslip)));
                if (employeePensionsJournalEntry.Amount != decimal.Zero)
                {
                    var done = false;
                    var itemKeysUsed = new Dictionary<string, bool>();
                    var itemKeysValueUsed = new Dictionary<string, decimal>();
                    foreach (var variationItem in GetVariationItems(payslip, NominalLedgerItemType.TotalPension))
                    {
                        if (variationItem.IsFallback && done) continue;

                        decimal value;
                        string variationTrackingOptionName;
                        long? variationDepartmentId;
                        bool departmentCalculateTaxation;

                        value = decimal.Zero;
                        variationTrackingOptionName = null;
                        variationDepartmentId = null;
                        departmentCalculateTaxation = false;

                        if (variationItem.PeriodTypeId.HasValue)
                        {
                            if (variationItem.PeriodTypeId.Value != payslip.Period.PeriodTypeId) continue;
                            value = employeePensionsJournalEntry.Amount;
                        }
                        if (variationItem.IsDirector.HasValue)
                        {
                            if (variationItem.IsDirector.Value != payslip.IsDirector) continue;
                            value = employeePensionsJournalEntry.Amount;
                        }
                        if (variationItem.DepartmentId.HasValue && !payslip.DepartmentAssociations.Any(e => e.DepartmentId == variationItem.DepartmentId.Value))
                        {
                            continue;
                        }
                        // Pension variations combine two kinds of deduction, auto-enrolment
                        // qualifying scheme deductions and pension scheme deductions, under one
                        // scheme name.
                        if (variationItem.PensionSchemeName != null)
                        {
                            string itemKeyToUse;
                            // The prefix of TotalPensionItemKey before ":" keys this section's
                            // named and catch-all bookkeeping.
                            itemKeyToUse = StringUtilities.SubstringBefore(variationItem.TotalPensionItemKey, ":", StringComparison.Ordinal);
                            if (itemKeysUsed.ContainsKey(itemKeyToUse) && itemKeysUsed[itemKeyToUse]) continue;
                            if (variationItem.DepartmentId.HasValue)
                            {
                                // In the department form, auto-enrolment deductions match by the
                                // scheme's Name only.
                                var aeDeductions = string.Equals(variationItem.PensionSchemeName, "_$ANY$_")
                                    ? (from p in payslip.AeQualifyingSchemeDeductions
                                       join d in context.AeQualifyingSchemeDeductionDepartmentAssociations on p.Id equals d.AeQualifyingSchemeDeductionId
                                       let a = new { p, d }
                                       where a.d.DepartmentId == variationItem.DepartmentId.Value
                                       select new { PayslipItem = a.p, a.d.Weighting }) :
                                    (from p in payslip.AeQualifyingSchemeDeductions
                                     join d in context.AeQualifyingSchemeDeductionDepartmentAssociations on p.Id equals d.AeQualifyingSchemeDeductionId
                                     let a = new { p, d }
                                     where string.Equals(a.p.Scheme?.Name, variationItem.PensionSchemeName, StringComparison.OrdinalIgnoreCase) && a.d.DepartmentId == variationItem.DepartmentId.Value
                                     select new { PayslipItem = a.p, a.d.Weighting });
                                // Pension scheme deductions match by PensionScheme Name. Their
                                // weighting comes from the pension scheme deduction association
                                // rows.
                                var pensionDeductions = string.Equals(variationItem.PensionSchemeName, "_$ANY$_")
                                    ? (from p in payslip.PensionSchemeDeductions
                                       join d in context.PensionSchemeDeductionDepartmentAssociations on p.Id equals d.PensionSchemeDeductionId
                                       let a = new { p, d }
                                       where a.d.DepartmentId == variationItem.DepartmentId.Value
                                       select new { PayslipItem = a.p, a.d.Weighting }) :
                                    (from p in payslip.PensionSchemeDeductions
                                     join d in context.PensionSchemeDeductionDepartmentAssociations on p.Id equals d.PensionSchemeDeductionId
                                     let a = new { p, d }
                                     where string.Equals(a.p.PensionScheme?.Name, variationItem.PensionSchemeName, StringComparison.OrdinalIgnoreCase) && a.d.DepartmentId == variationItem.DepartmentId.Value
                                     select new { PayslipItem = a.p, a.d.Weighting });
                                // The variation is skipped only when neither kind of deduction
                                // matched.
                                if (!aeDeductions.Any() && !pensionDeductions.Any()) continue;
                                // Total contributions from both kinds are weighted, added together
                                // and rounded once with a "TotalPension/<scheme name>" key.
                                value = RoundDynamicDepartmentalValue(aeDeductions.Sum(e => e.PayslipItem.TotalContributionAmount * e.Weighting) + pensionDeductions.Sum(e => e.PayslipItem.TotalContributionAmount * e.Weighting), string.Format("{0}/{1}", NominalLedgerItemType.TotalPension, variationItem.PensionSchemeName));
                                variationTrackingOptionName = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value)?.Department.Name;
                                variationDepartmentId = variationItem.DepartmentId.Value;
                            }
                            else
                            {
                                // Without a department, an auto-enrolment deduction matches when
                                // either its scheme's Account name or its scheme's Name equals the
                                // variation name, ignoring case.
                                var aeDeductions = string.Equals(variationItem.PensionSchemeName, "_$ANY$_")
                                    ? payslip.AeQualifyingSchemeDeductions
                                    : payslip.AeQualifyingSchemeDeductions.Where(e => string.Equals(e.Scheme?.Account?.Name, variationItem.PensionSchemeName, StringComparison.OrdinalIgnoreCase) || string.Equals(e.Scheme?.Name, variationItem.PensionSchemeName, StringComparison.OrdinalIgnoreCase));
                                var pensionDeductions = string.Equals(variationItem.PensionSchemeName, "_$ANY$_")
                                    ? payslip.PensionSchemeDeductions
                                    : payslip.PensionSchemeDeductions.Where(e => string.Equals(e.PensionScheme?.Name, variationItem.PensionSchemeName, StringComparison.OrdinalIgnoreCase));
                                if (!aeDeductions.Any() && !pensionDeductions.Any()) continue;
                                // Total contributions from both kinds are summed without
                                // weighting.
                                value = aeDeductions.Sum(e => e.TotalContributionAmount) + pensionDeductions.Sum(e => e.TotalContributionAmount);
                                // Both kinds are cast to IStatementItemWithDepartmentAssociations
                                // and concatenated, so that the tracking-name and department
                                // helpers can see them as one sequence.
                                var pensionSchemeDeductions = aeDeductions.Cast<IStatementItemWithDepartmentAssociations>().Concat(pensionDeductions);
                                SetTrackingOptionNameFromItems(employeePensionsJournalEntry.TrackingOptionName, pensionSchemeDeductions, ref variationTrackingOptionName);
                                variationDepartmentId = GetSingleFullyWeightedDepartmentId(pensionSchemeDeductions);
                            }

                            // Pension values feed the prefix totals and catch-all remainder in the
                            // same way as the other sections.
                            if (!string.Equals(variationItem.PensionSchemeName, "_$ANY$_"))
                            {
                                if (!itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    itemKeysValueUsed[itemKeyToUse] = decimal.Zero;
                                }
                                itemKeysValueUsed[itemKeyToUse] += value;
                            }
                            else
                            {
                                if (itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    value -= itemKeysValueUsed[itemKeyToUse];
                                }
                                itemKeysUsed[itemKeyToUse] = true;
                            }
                        }
                        else if (variationItem.DepartmentId.HasValue)
                        {
                            var departmentAssociation = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value);
                            if (departmentAssociation != null)
                            {
                                departmentAssociation.Calculate();
                                value = departmentAssociation.TotalPension;
                                variationTrackingOptionName = departmentAssociation.Department.Name;
                                variationDepartmentId = variationItem.DepartmentId.Value;
                                departmentCalculateTaxation = true;
                            }
                        }

                        if (value == decimal.Zero) continue;
                        var je = JournalEntry.Create(date, name, value, this, variationItem, variationTrackingOptionName ?? employeePensionsJournalEntry.TrackingOptionName);
                        // The routing is the same as in the gross wages and other deductions
                        // sections, using the employee pension dictionary.
                        if (variationDepartmentId.HasValue && !departmentCalculateTaxation && journalEntryByDepartmentIdForEmployeePensions != null && journalEntryByDepartmentIdForEmployeePensions.ContainsKey(variationDepartmentId.Value))
                        {
                            journalEntryByDepartmentIdForEmployeePensions[variationDepartmentId.Value].Subtract(je);
                        }
                        else
                        {
                            employeePensionsJournalEntry.Subtract(je);
                        }
                        if (variationDepartmentId.HasValue && departmentCalculateTaxation)
                        {
                            if (journalEntryByDepartmentIdForEmployeePensions == null)
                            {
                                journalEntryByDepartmentIdForEmployeePensions = new Dictionary<long, JournalEntry>();
                            }
                            journalEntryByDepartmentIdForEmployeePensions[variationDepartmentId.Value] = je;
                        }

                        AddEntry(journalEntries, je);
                        done |= !variationItem.IsFallback;
                    }
                }

                // The employer NIC base entry takes only the employer's NI contribution, separate
                // from the combined NIC line above.
                var employerNicJournalEntry = AddEntry(journalEntries, JournalEntry.Create(date, name, payslip.EmployerNIContribution, GetBasicNominalLedgerItem(NominalLedgerItemType.EmployerNic), GetTrackingOptionName(payslip)));
                {
                    var done = false;
                    foreach (var variationItem in GetVariationItems(payslip, NominalLedgerItemType.EmployerNic))
                    {
                        if (variationItem.IsFallback && done) continue;

                        decimal value;
                        string variationTrackingOptionName;

                        value = decimal.Zero;
                        variationTrackingOptionName = null;

                        if (variationItem.PeriodTypeId.HasValue)
                        {
                            if (variationItem.PeriodTypeId.Value != payslip.Period.PeriodTypeId) continue;
                            value = employerNicJournalEntry.Amount;
                        }
                        if (variationItem.IsDirector.HasValue)
                        {
                            if (variationItem.IsDirector.Value != payslip.IsDirector) continue;
                            value = employerNicJournalEntry.Amount;
                        }
                        // A department employer NIC variation takes the department's employer NI
                        // contribution.
                        if (variationItem.DepartmentId.HasValue)
                        {
                            var departmentAssociation = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value);
                            if (departmentAssociation == null) continue;
                            departmentAssociation.Calculate();
                            value = departmentAssociation.EmployerNIContribution;
                            variationTrackingOptionName = departmentAssociation.Department.Name;
                        }

                        if (value == decimal.Zero) continue;
                        var je = JournalEntry.Create(date, name, value, this, variationItem, variationTrackingOptionName ?? employerNicJournalEntry.TrackingOptionName);
                        employerNicJournalEntry.Subtract(je);
                        AddEntry(journalEntries, je);
                        done |= !variationItem.IsFallback;
                    }
                }

                // Plays the same role for employer pensions as the gross wages department
                // dictionary does for gross wages.
                Dictionary<long, JournalEntry> journalEntryByDepartmentIdForEmployerPensions = null;
                // The employer pension base entry takes TotalEmployerPension. Its variations run
                // only when this is non-zero.
                var employerPensionsJournalEntry = AddEntry(journalEntries, JournalEntry.Create(date, name, payslip.TotalEmployerPension, GetBasicNominalLedgerItem(NominalLedgerItemType.EmployerPension), GetTrackingOptionName(payslip)));
                if (employerPensionsJournalEntry.Amount != decimal.Zero)
                {
                    var done = false;
                    var itemKeysUsed = new Dictionary<string, bool>();
                    var itemKeysValueUsed = new Dictionary<string, decimal>();
                    foreach (var variationItem in GetVariationItems(payslip, NominalLedgerItemType.EmployerPension))
                    {
                        if (variationItem.IsFallback && done) continue;

                        decimal value;
                        string variationTrackingOptionName;
                        long? variationDepartmentId;
                        bool departmentCalculateTaxation;

                        value = decimal.Zero;
                        variationTrackingOptionName = null;
                        variationDepartmentId = null;
                        departmentCalculateTaxation = false;

                        if (variationItem.PeriodTypeId.HasValue)
                        {
                            if (variationItem.PeriodTypeId.Value != payslip.Period.PeriodTypeId) continue;
                            value = employerPensionsJournalEntry.Amount;
                        }
                        if (variationItem.IsDirector.HasValue)
                        {
                            if (variationItem.IsDirector.Value != payslip.IsDirector) continue;
                            value = employerPensionsJournalEntry.Amount;
                        }
                        if (variationItem.DepartmentId.HasValue && !payslip.DepartmentAssociations.Any(e => e.DepartmentId == variationItem.DepartmentId.Value))
                        {
                            continue;
                        }
                        if (variationItem.PensionSchemeName != null)
                        {
                            string itemKeyToUse;
                            // Employer pension variations key their bookkeeping on the prefix of
                            // EmployerPensionItemKey before ":".
                            itemKeyToUse = StringUtilities.SubstringBefore(variationItem.EmployerPensionItemKey, ":", StringComparison.Ordinal);
                            if (itemKeysUsed.ContainsKey(itemKeyToUse) && itemKeysUsed[itemKeyToUse]) continue;

                            if (variationItem.DepartmentId.HasValue)
                            {
                                // Unlike the employee pension department query, auto-enrolment
                                // deductions here match on either the scheme's Account name or its
                                // Name.
                                var aeDeductions = string.Equals(variationItem.PensionSchemeName, "_$ANY$_")
                                    ? (from p in payslip.AeQualifyingSchemeDeductions
                                       join d in context.AeQualifyingSchemeDeductionDepartmentAssociations on p.Id equals d.AeQualifyingSchemeDeductionId
                                       let a = new { p, d }
                                       where a.d.DepartmentId == variationItem.DepartmentId.Value
                                       select new { PayslipItem = a.p, a.d.Weighting }) :
                                    (from p in payslip.AeQualifyingSchemeDeductions
                                     join d in context.AeQualifyingSchemeDeductionDepartmentAssociations on p.Id equals d.AeQualifyingSchemeDeductionId
                                     let a = new { p, d }
                                     where (string.Equals(a.p.Scheme?.Account?.Name, variationItem.PensionSchemeName, StringComparison.OrdinalIgnoreCase) || string.Equals(a.p.Scheme?.Name, variationItem.PensionSchemeName, StringComparison.OrdinalIgnoreCase)) && a.d.DepartmentId == variationItem.DepartmentId.Value
                                     select new { PayslipItem = a.p, a.d.Weighting });
                                var pensionDeductions = string.Equals(variationItem.PensionSchemeName, "_$ANY$_")
                                    ? (from p in payslip.PensionSchemeDeductions
                                       join d in context.PensionSchemeDeductionDepartmentAssociations on p.Id equals d.PensionSchemeDeductionId
                                       let a = new { p, d }
                                       where a.d.DepartmentId == variationItem.DepartmentId.Value
                                       select new { PayslipItem = a.p, a.d.Weighting }) :
                                    (from p in payslip.PensionSchemeDeductions
                                     join d in context.PensionSchemeDeductionDepartmentAssociations on p.Id equals d.PensionSchemeDeductionId
                                     let a = new { p, d }
                                     where string.Equals(a.p.PensionScheme?.Name, variationItem.PensionSchemeName, StringComparison.OrdinalIgnoreCase) && a.d.DepartmentId == variationItem.DepartmentId.Value
                                     select new { PayslipItem = a.p, a.d.Weighting });
                                if (!aeDeductions.Any() && !pensionDeductions.Any()) continue;
                                // Employer contributions from both kinds are weighted, added
                                // together and rounded once with an "EmployerPension/<scheme
                                // name>" key.
                                value = RoundDynamicDepartmentalValue(aeDeductions.Sum(e => e.PayslipItem.TotalEmployerContributionAmount * e.Weighting) + pensionDeductions.Sum(e => e.PayslipItem.TotalEmployerContributionAmount * e.Weighting), string.Format("{0}/{1}", NominalLedgerItemType.EmployerPension, variationItem.PensionSchemeName));
                                variationTrackingOptionName = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value)?.Department.Name;
                                variationDepartmentId = variationItem.DepartmentId.Value;
                            }
                            else
                            {
                                // Without a department, auto-enrolment deductions match on either
                                // name, and pension scheme deductions match on PensionScheme Name.
                                var aeDeductions = string.Equals(variationItem.PensionSchemeName, "_$ANY$_")
                                    ? payslip.AeQualifyingSchemeDeductions
                                    : payslip.AeQualifyingSchemeDeductions.Where(e => string.Equals(e.Scheme?.Account?.Name, variationItem.PensionSchemeName, StringComparison.OrdinalIgnoreCase) || string.Equals(e.Scheme?.Name, variationItem.PensionSchemeName, StringComparison.OrdinalIgnoreCase));
                                var pensionDeductions = string.Equals(variationItem.PensionSchemeName, "_$ANY$_")
                                    ? payslip.PensionSchemeDeductions
                                    : payslip.PensionSchemeDeductions.Where(e => string.Equals(e.PensionScheme?.Name, variationItem.PensionSchemeName, StringComparison.OrdinalIgnoreCase));
                                if (!aeDeductions.Any() && !pensionDeductions.Any()) continue;
                                // Employer contributions from both kinds are summed without
                                // weighting.
                                value = aeDeductions.Sum(e => e.TotalEmployerContributionAmount) + pensionDeductions.Sum(e => e.TotalEmployerContributionAmount);
                                var pensionSchemeDeductions = aeDeductions.Cast<IStatementItemWithDepartmentAssociations>().Concat(pensionDeductions);
                                SetTrackingOptionNameFromItems(employerPensionsJournalEntry.TrackingOptionName, pensionSchemeDeductions, ref variationTrackingOptionName);
                                variationDepartmentId = GetSingleFullyWeightedDepartmentId(pensionSchemeDeductions);
                            }

                            // Employer pension values feed the same prefix totals and catch-all
                            // remainder.
                            if (!string.Equals(variationItem.PensionSchemeName, "_$ANY$_"))
                            {
                                if (!itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    itemKeysValueUsed[itemKeyToUse] = decimal.Zero;
                                }
                                itemKeysValueUsed[itemKeyToUse] += value;
                            }
                            else
                            {
                                if (itemKeysValueUsed.ContainsKey(itemKeyToUse))
                                {
                                    value -= itemKeysValueUsed[itemKeyToUse];
                                }
                                itemKeysUsed[itemKeyToUse] = true;
                            }
                        }
                        else if (variationItem.DepartmentId.HasValue)
                        {
                            // A department variation with no scheme name takes the department's
                            // TotalEmployerPension, calculated first.
                            var departmentAssociation = payslip.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == variationItem.DepartmentId.Value);
                            if (departmentAssociation != null)
                            {
                                departmentAssociation.Calculate();
                                value = departmentAssociation.TotalEmployerPension;
                                variationTrackingOptionName = departmentAssociation.Department.Name;
                                variationDepartmentId = variationItem.DepartmentId.Value;
                                departmentCalculateTaxation = true;
                            }
                        }

                        if (value == decimal.Zero) continue;
                        var je = JournalEntry.Create(date, name, value, this, variationItem, variationTrackingOptionName ?? employerPensionsJournalEntry.TrackingOptionName);
                        // The routing is the same as in the other department-aware sections, using
                        // the employer pension dictionary.
                        if (variationDepartmentId.HasValue && !departmentCalculateTaxation && journalEntryByDepartmentIdForEmployerPensions != null && journalEntryByDepartmentIdForEmployerPensions.ContainsKey(variationDepartmentId.Value))
                        {
                            journalEntryByDepartmentIdForEmployerPensions[variationDepartmentId.Value].Subtract(je);
                        }
                        else
                        {
                            employerPensionsJournalEntry.Subtract(je);
                        }
                        if (variationDepartmentId.HasValue && departmentCalculateTaxation)
                        {
                            if (journalEntryByDepartmentIdForEmployerPensions == null)
                            {
                                journalEntryByDepartmentIdForEmployerPensions = new Dictionary<long, JournalEntry>();
                            }
                            journalEntryByDepartmentIdForEmployerPensions[variationDepartmentId.Value] = je;
                        }

                        AddEntry(journalEntries, je);
                        done |= !variationItem.IsFallback;
                    }
                }
            }

            // Custom items that report IsPopulated are appended after every payslip entry, in the
            // order CustomItems yields them.
            foreach (var i in CustomItems.Where(e => e.IsPopulated()))
            {
                AddEntry(journalEntries, JournalEntry.Create(i));
            }

            // Rollup merges entries in place. A merged entry's slot is set to null and removed at
            // the end, so the indexes stay stable while scanning.
            if (Rollup != NominalLedgerMappingRollup.None)
            {
                for (var i = 0; i < journalEntries.Count; i++)
                {
                    // A null slot was already merged into an earlier entry and is passed over.
                    var je = journalEntries[i];
                    if (je == null) continue;
                    // RollupCount counts references that contributed a non-zero amount. The
                    // entry's own reference counts only if its amount is non-zero.
                    je.RollupCount = je.Amount != decimal.Zero ? 1 : 0;
                    // Maps each reference seen in this group to whether it has contributed a
                    // non-zero amount. The entry's own reference is seeded first.
                    var referencesValueUsed = new Dictionary<string, bool>
                    {
                        { je.Reference, je.Amount != decimal.Zero }
                    };
                    // Only later entries are considered, so each group is merged into its first
                    // surviving entry.
                    for (var j = i + 1; j < journalEntries.Count; j++)
                    {
                        var je2 = journalEntries[j];
                        if (je2 == null) continue;
                        // The scan stops at the first different date. Payslip entries arrive in
                        // date order, so same-date entries are contiguous; a custom item with
                        // another date ends the scan.
                        if (je2.Date != je.Date) break;
                        // Date-level rollup merges entries that share code, description, credit
                        // side and tracking option, even when they belong to different employees'
                        // references.
                        if (Rollup == NominalLedgerMappingRollup.DateLevel && je2.Code == je.Code && je2.Description == je.Description && je2.IsCredit == je.IsCredit && je2.TrackingOptionName == je.TrackingOptionName)
                        {
                            // An entry flagged OnlyRollupIfReferenceUsed joins the group only if
                            // its reference has already been seen. Unflagged entries always join.
                            if (referencesValueUsed.ContainsKey(je2.Reference) || !je2.OnlyRollupIfReferenceUsed)
                            {
                                var value = je2.Amount != decimal.Zero;
                                if (value)
                                {
                                    je.Amount += je2.Amount;
                                }
                                // A reference counts toward RollupCount the first time it brings a
                                // non-zero amount. For example, with references A 100, B 0 and B
                                // 50, the count goes 1, stays 1 (B is recorded as false), then
                                // becomes 2.
                                if (!referencesValueUsed.ContainsKey(je2.Reference) || !referencesValueUsed[je2.Reference] && value)
                                {
                                    referencesValueUsed[je2.Reference] = value;
                                    if (value)
                                    {
                                        je.RollupCount++;
                                    }
                                }
                                // The merged entry's slot is cleared, and the reference-level
                                // check below is skipped.
                                journalEntries[j] = null;
                                continue;
                            }
                        }
                        // Entries with the same reference and the same code, description, credit
                        // side and tracking option are merged. In date-level mode such entries
                        // were already merged above, so this step merges only under other rollup
                        // settings.
                        if (je2.Reference == je.Reference && je2.Code == je.Code && je2.Description == je.Description && je2.IsCredit == je.IsCredit && je2.TrackingOptionName == je.TrackingOptionName)
                        {
                            je.Amount += je2.Amount;
                            journalEntries[j] = null;
                        }
                    }
                    // Date-level groups not flagged OnlyRollupIfReferenceUsed get a count in place
                    // of a reference.
                    if (Rollup == NominalLedgerMappingRollup.DateLevel && !je.OnlyRollupIfReferenceUsed)
                    {
                        // For example, a count of 3 gives "3 employees" and a count of 1 gives "1
                        // employee".
                        je.Reference = string.Concat(je.RollupCount, " employee", je.RollupCount == 1 ? string.Empty : "s");
                    }
                }
            }

            // This removes merged slots and any entry whose amount is zero, including base entries
            // that the variations reduced to nothing.
            journalEntries.RemoveAll(e => e == null || e.Amount == decimal.Zero);
            // _currentDelta is cleared once the entries have been produced.
            _currentDelta = null;
            // The mapping is marked as used each time entries are generated for at least one
            // payslip.
            IsUsed = true;
            return journalEntries;
        }
    }
}
