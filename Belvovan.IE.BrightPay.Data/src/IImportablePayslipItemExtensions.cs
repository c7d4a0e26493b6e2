/*
 * Matches an imported payslip item to an open payslip in a period and fills in its linked settings
 * from raw import values. The employee lookup tries identifying keys in a fixed order, and only
 * the first key present is used. If a payslip is found, the item gets an order number. Daily
 * payments, hourly payments, additions and deductions are then linked to a stored rate or type, or
 * their custom rate fields are normalised. Department weightings are applied, and the order is
 * recomputed for payslip items. The import values are cleared in every case, and the result
 * reports whether a payslip was matched.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Holds a single extension method, so any IImportablePayslipItem can be resolved against a
    /// Period after its ImportValues dictionary has been filled.
    /// </summary>
    public static class IImportablePayslipItemExtensions
    {
        /// <summary>
        /// Returns true only when a payslip was found. ImportValues must be populated before the
        /// call, and it is set to null on both the matched and the unmatched path.
        /// </summary>
        public static bool OnImport(this IImportablePayslipItem item, Period period)
        {
            // Stays false unless the payslip branch below runs to its end.
            var imported = false;

            // Keys are tried in this order: PpsNumber, WorksNumber, Name with Surname, Surname,
            // then Name. The first key present wins even when its search finds nothing, so a PPS
            // number with no match gives a null Payslip with no fallback. If none of these keys is
            // present, Payslip is not reassigned and keeps any value it already had.
            if (item.ImportValues.ContainsKey("PpsNumber") && item.ImportValues["PpsNumber"] != null)
            {
                // Spaces are removed from both sides and case is ignored, so "1234567 T" matches
                // "1234567t". Only open payslips whose employee has a non-empty PPS number are
                // considered.
                item.Payslip = period.Payslips.FirstOrDefault(e => e.IsOpen && !string.IsNullOrEmpty(e.Employee.PpsNumber) && string.Compare(e.Employee.PpsNumber.Replace(" ", string.Empty), item.ImportValues["PpsNumber"].ToString().Replace(" ", string.Empty), StringComparison.OrdinalIgnoreCase) == 0);
            }
            else if (item.ImportValues.ContainsKey("WorksNumber") && item.ImportValues["WorksNumber"] != null)
            {
                // Only leading and trailing whitespace is trimmed here, so inner spaces in a works
                // number must match exactly, although case is ignored.
                item.Payslip = period.Payslips.FirstOrDefault(e => e.IsOpen && !string.IsNullOrEmpty(e.Employee.WorksNumber) && string.Compare(e.Employee.WorksNumber.Trim(), item.ImportValues["WorksNumber"].ToString().Trim(), StringComparison.OrdinalIgnoreCase) == 0);
            }
            else if (item.ImportValues.ContainsKey("Name") && item.ImportValues["Name"] != null && item.ImportValues.ContainsKey("Surname") && item.ImportValues["Surname"] != null)
            {
                // Both values are trimmed before use in the combined name match below.
                var name = item.ImportValues["Name"].ToString().Trim();
                var surname = item.ImportValues["Surname"].ToString().Trim();
                // The surname must equal the import value, ignoring case. The first name may be
                // the full name, its first letter, or that letter followed by a dot. With surname
                // "Smith", the inputs "John", "j" and "J." all match an employee named John Smith.
                item.Payslip = period.Payslips.FirstOrDefault(e => e.IsOpen && (string.Compare(e.Employee.Name, name, StringComparison.OrdinalIgnoreCase) == 0 && string.Compare(e.Employee.Surname, surname, StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(e.Employee.Name.Substring(0, 1), name, StringComparison.OrdinalIgnoreCase) == 0 && string.Compare(e.Employee.Surname, surname, StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(e.Employee.Name.Substring(0, 1) + ".", name, StringComparison.OrdinalIgnoreCase) == 0 && string.Compare(e.Employee.Surname, surname, StringComparison.OrdinalIgnoreCase) == 0));
            }
            else if (item.ImportValues.ContainsKey("Surname") && item.ImportValues["Surname"] != null)
            {
                // The surname is not trimmed on this path. If several open payslips share the
                // surname, the first one in the period's order is taken.
                item.Payslip = period.Payslips.FirstOrDefault(e => e.IsOpen && string.Compare(e.Employee.Surname, item.ImportValues["Surname"].ToString(), StringComparison.OrdinalIgnoreCase) == 0);
            }
            else if (item.ImportValues.ContainsKey("Name") && item.ImportValues["Name"] != null)
            {
                // The same first-match rule applies as for surname-only lookup, again comparing
                // untrimmed text and ignoring case.
                item.Payslip = period.Payslips.FirstOrDefault(e => e.IsOpen && string.Compare(e.Employee.Name, item.ImportValues["Name"].ToString(), StringComparison.OrdinalIgnoreCase) == 0);
            }
            // When no payslip was found, only the clearing of ImportValues below still happens.
            if (item.Payslip != null)
            {
                // Places the item after existing items of the same runtime type on the payslip. If
                // the highest such order is 3, the item gets 4.
                item.Order = item.Payslip.GetItemsMaxOrder(item.GetType()) + 1;
                // Resolves a daily rate by GUID key, then by code, then by description or rate. A
                // decision chain then sets IsUsingStandardRate, the custom fields and the
                // multiplier before the payment is calculated.
                if (item is DailyPayment dailyPayment)
                {
                    DailyRate dailyRate = null;
                    // The GUID is looked for among the keys, not the values. The first key shaped
                    // like a GUID is taken, with optional braces or parentheses and optional
                    // hyphens. When no key matches, FirstOrDefault returns the default pair, whose
                    // Key is null, and the check below skips the lookup.
                    var guid = dailyPayment.ImportValues.FirstOrDefault(e => Regex.IsMatch(e.Key, @"^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).Key;
                    if (!string.IsNullOrEmpty(guid) && !string.Equals(guid, default(KeyValuePair<string, object>).Key, StringComparison.Ordinal))
                    {
                        // Strips the wrapping characters. The ordinal, case-sensitive comparison
                        // means the key's case and hyphenation must equal the stored Guid text
                        // exactly.
                        guid = guid.Trim('{', '}', '(', ')');
                        // Searches the context's DailyRate set by GUID without restricting it to
                        // this employee.
                        dailyRate = period.Context.Local<DailyRate>().FirstOrDefault(e => string.Equals(e.Guid, guid, StringComparison.Ordinal));
                    }
                    // The code is used only when no rate was found by GUID. The `as string` test
                    // means a non-string Code value is ignored.
                    if (dailyRate == null && dailyPayment.ImportValues.ContainsKey("Code") && !string.IsNullOrEmpty(dailyPayment.ImportValues["Code"] as string))
                    {
                        // The employee's own rates are preferred. Otherwise a rate with no
                        // employee attached and the same code, ignoring case, is used.
                        dailyRate = dailyPayment.Payslip.Employee.DailyRates.FirstOrDefault(e => string.Compare(e.Code, (string)dailyPayment.ImportValues["Code"], StringComparison.OrdinalIgnoreCase) == 0) ?? dailyPayment.Payslip.Context.Local<DailyRate>().FirstOrDefault(e => e.Employee == null && string.Compare(e.Code, (string)dailyPayment.ImportValues["Code"], StringComparison.OrdinalIgnoreCase) == 0);
                    }
                    // The last lookup is chosen by whether Description is set. The match itself
                    // compares CustomDescription and, when present, the exact CustomRate value.
                    if (dailyRate == null)
                    {
                        if (!string.IsNullOrEmpty(dailyPayment.Description))
                        {
                            if (dailyPayment.CustomRate != null)
                            {
                                dailyRate = dailyPayment.Payslip.Employee.DailyRates.FirstOrDefault(e => e.Rate == dailyPayment.CustomRate.Value && string.Compare(e.Description, dailyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0) ?? dailyPayment.Payslip.Context.Local<DailyRate>().FirstOrDefault(e => e.Employee == null && e.Rate == dailyPayment.CustomRate.Value && string.Compare(e.Description, dailyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0);
                            }
                            else
                            {
                                dailyRate = dailyPayment.Payslip.Employee.DailyRates.FirstOrDefault(e => string.Compare(e.Description, dailyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0) ?? dailyPayment.Payslip.Context.Local<DailyRate>().FirstOrDefault(e => e.Employee == null && string.Compare(e.Description, dailyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0);
                            }
                        }
                        else
                        {
                            // With no description, a stored rate is matched on the decimal rate
                            // value alone, again preferring the employee's own rates.
                            if (dailyPayment.CustomRate != null)
                            {
                                dailyRate = dailyPayment.Payslip.Employee.DailyRates.FirstOrDefault(e => e.Rate == dailyPayment.CustomRate.Value) ?? dailyPayment.Payslip.Context.Local<DailyRate>().FirstOrDefault(e => e.Employee == null && e.Rate == dailyPayment.CustomRate.Value);
                            }
                        }
                    }
                    // A linked rate takes over entirely. The multiplier is reset to 1,
                    // UseRateSettings applies the rate's settings, and the custom fields are
                    // cleared.
                    if (dailyRate != null)
                    {
                        dailyPayment.IsUsingStandardRate = false;
                        dailyPayment.DailyRate = dailyRate;
                        dailyPayment.Multiplier = 1M;
                        dailyPayment.UseRateSettings(dailyRate);
                        dailyPayment.CustomRate = null;
                        dailyPayment.CustomDescription = null;
                        dailyPayment.CustomIsOvertime = null;
                    }
                    else if (dailyPayment.CustomRate != null && !string.IsNullOrEmpty(dailyPayment.CustomDescription))
                    {
                        dailyPayment.IsUsingStandardRate = false;
                        dailyPayment.CustomRate = dailyPayment.CustomRate != null ? dailyPayment.CustomRate * dailyPayment.Multiplier : null;
                        dailyPayment.Multiplier = 1M;
                        dailyPayment.CustomIsOvertime = false;
                    }
                    else if (dailyPayment.CustomRate != null && item.Payslip.DailyRate == dailyPayment.CustomRate)
                    {
                        dailyPayment.IsUsingStandardRate = true;
                        dailyPayment.DailyRateId = null;
                        dailyPayment.CustomRate = null;
                        dailyPayment.CustomDescription = null;
                        dailyPayment.CustomIsOvertime = null;
                    }
                    else if (dailyPayment.CustomRate != null && item.Payslip.DailyRate == 0M)
                    {
                        item.Payslip.DailyRate = dailyPayment.CustomRate.Value / dailyPayment.Multiplier;
                        dailyPayment.IsUsingStandardRate = true;
                        dailyPayment.CustomRate = null;
                        dailyPayment.CustomDescription = null;
                        dailyPayment.CustomIsOvertime = null;
                    }
                    else if (dailyPayment.CustomRate == null && item.Payslip.DailyRate != 0M)
                    {
                        dailyPayment.IsUsingStandardRate = true;
                        dailyPayment.CustomRate = null;
                        dailyPayment.CustomDescription = null;
                        dailyPayment.CustomIsOvertime = null;
                    }
                    else if (dailyPayment.CustomRate != null)
                    {
                        dailyPayment.IsUsingStandardRate = false;
                        dailyPayment.CustomRate = dailyPayment.CustomRate != null ? dailyPayment.CustomRate * dailyPayment.Multiplier : null;
                        dailyPayment.Multiplier = 1M;
                        dailyPayment.CustomIsOvertime = false;
                    }
                    else
                    {
                        item.Payslip.DailyRate = 0M;
                        dailyPayment.IsUsingStandardRate = true;
                        dailyPayment.Multiplier = 1M;
                        dailyPayment.CustomRate = null;
                        dailyPayment.CustomDescription = null;
                        dailyPayment.CustomIsOvertime = null;
                    }
                    // Runs after every field above is settled, so the calculation sees the final
                    // rate, multiplier and standard-rate flag.
                    dailyPayment.Calculate();
                }
                // Follows the same steps as the daily branch, but for hourly rates and the
                // payslip's HourlyRate.
                if (item is HourlyPayment hourlyPayment)
                {
                    HourlyRate hourlyRate = null;
                    // Uses the same GUID-key detection as the daily branch. A missing match yields
                    // a null key, and the lookup is skipped.
                    var guid = hourlyPayment.ImportValues.FirstOrDefault(e => Regex.IsMatch(e.Key, @"^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).Key;
                    if (!string.IsNullOrEmpty(guid) && !string.Equals(guid, default(KeyValuePair<string, object>).Key, StringComparison.Ordinal))
                    {
                        guid = guid.Trim('{', '}', '(', ')');
                        hourlyRate = period.Context.Local<HourlyRate>().FirstOrDefault(e => string.Equals(e.Guid, guid, StringComparison.Ordinal));
                    }
                    // A code lookup runs only when no rate was found by GUID, and only a string
                    // Code value is used.
                    if (hourlyRate == null && hourlyPayment.ImportValues.ContainsKey("Code") && !string.IsNullOrEmpty(hourlyPayment.ImportValues["Code"] as string))
                    {
                        hourlyRate = hourlyPayment.Payslip.Employee.HourlyRates.FirstOrDefault(e => string.Compare(e.Code, (string)hourlyPayment.ImportValues["Code"], StringComparison.OrdinalIgnoreCase) == 0) ?? hourlyPayment.Payslip.Context.Local<HourlyRate>().FirstOrDefault(e => e.Employee == null && string.Compare(e.Code, (string)hourlyPayment.ImportValues["Code"], StringComparison.OrdinalIgnoreCase) == 0);
                    }
                    // The fallback matches CustomDescription and rate when Description is set, or
                    // the rate alone otherwise.
                    if (hourlyRate == null)
                    {
                        if (!string.IsNullOrEmpty(hourlyPayment.Description))
                        {
                            if (hourlyPayment.CustomRate != null)
                            {
                                hourlyRate = hourlyPayment.Payslip.Employee.HourlyRates.FirstOrDefault(e => e.Rate == hourlyPayment.CustomRate.Value && string.Compare(e.Description, hourlyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0) ?? hourlyPayment.Payslip.Context.Local<HourlyRate>().FirstOrDefault(e => e.Employee == null && e.Rate == hourlyPayment.CustomRate.Value && string.Compare(e.Description, hourlyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0);
                            }
                            else
                            {
                                hourlyRate = hourlyPayment.Payslip.Employee.HourlyRates.FirstOrDefault(e => string.Compare(e.Description, hourlyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0) ?? hourlyPayment.Payslip.Context.Local<HourlyRate>().FirstOrDefault(e => e.Employee == null && string.Compare(e.Description, hourlyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0);
                            }
                        }
                        else
                        {
                            if (hourlyPayment.CustomRate != null)
                            {
                                // Unlike the daily branch, a rate-only lookup is skipped when the
                                // custom rate equals the payslip's standard hourly rate. Such an
                                // item falls through to the standard-rate case below instead of
                                // being linked to a stored rate with the same value.
                                if (hourlyPayment.CustomRate != item.Payslip.HourlyRate)
                                {
                                    hourlyRate = hourlyPayment.Payslip.Employee.HourlyRates.FirstOrDefault(e => e.Rate == hourlyPayment.CustomRate.Value) ?? hourlyPayment.Payslip.Context.Local<HourlyRate>().FirstOrDefault(e => e.Employee == null && e.Rate == hourlyPayment.CustomRate.Value);
                                }
                            }
                        }
                    }
                    // A linked hourly rate resets the multiplier to 1, applies the rate's settings
                    // and clears the custom fields.
                    if (hourlyRate != null)
                    {
                        hourlyPayment.IsUsingStandardRate = false;
                        hourlyPayment.HourlyRate = hourlyRate;
                        hourlyPayment.Multiplier = 1M;
                        hourlyPayment.UseRateSettings(hourlyRate);
                        hourlyPayment.CustomRate = null;
                        hourlyPayment.CustomDescription = null;
                        hourlyPayment.CustomIsOvertime = null;
                    }
                    else if (hourlyPayment.CustomRate != null && !string.IsNullOrEmpty(hourlyPayment.CustomDescription))
                    {
                        hourlyPayment.IsUsingStandardRate = false;
                        hourlyPayment.CustomRate = hourlyPayment.CustomRate != null ? hourlyPayment.CustomRate * hourlyPayment.Multiplier : null;
                        hourlyPayment.Multiplier = 1M;
                        hourlyPayment.CustomIsOvertime = false;
                    }
                    else if (hourlyPayment.CustomRate != null && item.Payslip.HourlyRate == hourlyPayment.CustomRate)
                    {
                        hourlyPayment.IsUsingStandardRate = true;
                        hourlyPayment.HourlyRateId = null;
                        hourlyPayment.CustomRate = null;
                        hourlyPayment.CustomDescription = null;
                        hourlyPayment.CustomIsOvertime = null;
                    }
                    else if (hourlyPayment.CustomRate != null && item.Payslip.HourlyRate == 0M)
                    {
                        item.Payslip.HourlyRate = hourlyPayment.CustomRate.Value / hourlyPayment.Multiplier;
                        hourlyPayment.IsUsingStandardRate = true;
                        hourlyPayment.CustomRate = null;
                        hourlyPayment.CustomDescription = null;
                        hourlyPayment.CustomIsOvertime = null;
                    }
                    else if (hourlyPayment.CustomRate == null && item.Payslip.HourlyRate != 0M)
                    {
                        hourlyPayment.IsUsingStandardRate = true;
                        hourlyPayment.CustomRate = null;
                        hourlyPayment.CustomDescription = null;
                        hourlyPayment.CustomIsOvertime = null;
                    }
                    else if (hourlyPayment.CustomRate != null)
                    {
                        hourlyPayment.IsUsingStandardRate = false;
                        hourlyPayment.CustomRate = hourlyPayment.CustomRate != null ? hourlyPayment.CustomRate * hourlyPayment.Multiplier : null;
                        hourlyPayment.Multiplier = 1M;
                        hourlyPayment.CustomIsOvertime = false;
                    }
                    else
                    {
                        item.Payslip.HourlyRate = 0M;
                        hourlyPayment.IsUsingStandardRate = true;
                        hourlyPayment.Multiplier = 1M;
                        hourlyPayment.CustomRate = null;
                        hourlyPayment.CustomDescription = null;
                        hourlyPayment.CustomIsOvertime = null;
                    }
                    // Recalculates after the hourly fields are final.
                    hourlyPayment.Calculate();
                }
                // An addition type is found by GUID key first, then by a name equal to the item's
                // Description. UseAdditionType is given the imported Amount, so that amount is
                // passed on rather than lost.
                if (item is Addition addition)
                {
                    AdditionType additionType = null;
                    var guid = addition.ImportValues.FirstOrDefault(e => Regex.IsMatch(e.Key, @"^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).Key;
                    if (!string.IsNullOrEmpty(guid) && !string.Equals(guid, default(KeyValuePair<string, object>).Key, StringComparison.Ordinal))
                    {
                        guid = guid.Trim('{', '}', '(', ')');
                        additionType = period.Context.Local<AdditionType>().FirstOrDefault(e => string.Equals(e.Guid, guid, StringComparison.Ordinal));
                    }
                    // The name match ignores case and searches the context's whole AdditionType
                    // set, not per-employee types.
                    if (additionType == null && !string.IsNullOrEmpty(addition.Description))
                    {
                        additionType = period.Context.Local<AdditionType>().FirstOrDefault(e => string.Equals(e.Name, addition.Description, StringComparison.OrdinalIgnoreCase));
                    }
                    if (additionType != null)
                    {
                        addition.UseAdditionType(additionType, addition.Amount);
                    }
                }
                // Resolves a deduction type in the same way as additions: by GUID key, then by
                // name matching Description, passing the imported Amount.
                if (item is Deduction deduction)
                {
                    DeductionType deductionType = null;
                    var guid = deduction.ImportValues.FirstOrDefault(e => Regex.IsMatch(e.Key, @"^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).Key;
                    if (!string.IsNullOrEmpty(guid) && !string.Equals(guid, default(KeyValuePair<string, object>).Key, StringComparison.Ordinal))
                    {
                        guid = guid.Trim('{', '}', '(', ')');
                        deductionType = period.Context.Local<DeductionType>().FirstOrDefault(e => string.Equals(e.Guid, guid, StringComparison.Ordinal));
                    }
                    // Matching by name ignores case and runs only when the GUID key produced no
                    // type.
                    if (deductionType == null && !string.IsNullOrEmpty(deduction.Description))
                    {
                        deductionType = period.Context.Local<DeductionType>().FirstOrDefault(e => string.Equals(e.Name, deduction.Description, StringComparison.OrdinalIgnoreCase));
                    }
                    if (deductionType != null)
                    {
                        deduction.UseDeductionType(deductionType, deduction.Amount);
                    }
                }
                // The payslip's department associations are always copied first. A Department
                // value only changes weightings when more than one association exists.
                if (item is IPayslipItemWithDepartmentAssociations departmentItem)
                {
                    departmentItem.CopyPayslipDepartmentAssociations();
                    // A blank or whitespace Department value, or a single association, leaves the
                    // copied weightings as they are.
                    if (item.ImportValues.ContainsKey("Department") && item.ImportValues["Department"] != null && !string.IsNullOrWhiteSpace(item.ImportValues["Department"].ToString()) && departmentItem.DepartmentAssociations.Count() > 1)
                    {
                        // The department name is trimmed and compared ignoring case. If no
                        // association matches, the copied weightings are kept unchanged.
                        var departmentAssociation = departmentItem.DepartmentAssociations.FirstOrDefault(e => string.Compare(e.Department.Name, item.ImportValues["Department"].ToString().Trim(), StringComparison.OrdinalIgnoreCase) == 0);
                        if (departmentAssociation != null)
                        {
                            // The named department takes the full weighting and every other one is
                            // zeroed. With A at 0.5 and B at 0.5, importing "b" gives A 0 and B 1.
                            departmentAssociation.Weighting = 1M;
                            // Other associations are identified by DepartmentId rather than by
                            // name.
                            foreach (var otherAssociation in departmentItem.DepartmentAssociations.Where(e => e.DepartmentId != departmentAssociation.DepartmentId))
                            {
                                otherAssociation.Weighting = 0;
                            }
                        }
                    }
                }
                if (item is IPayslipItem payslipItem)
                {
                    // For items that are IPayslipItem, this replaces the order set above with one
                    // past the highest order across all of the payslip's items. Orders 2, 5 and 7
                    // give 8.
                    payslipItem.Order = item.Payslip.IPayslipItems.Max(e => e.Order) + 1;
                }
                // Set only after every step for a matched payslip has run.
                imported = true;
            }
            // Runs on both outcomes, so the raw keys read above are only available during this
            // call.
            item.ImportValues = null;
            return imported;
        }
    }
}
