/*
 * Links an imported payslip item to an open payslip in a period and then fills in its rate or
 * type, department weighting and order from the raw import values. The payslip is found by the
 * first identifying key present, tried in a fixed priority, and the search stops there even if it
 * finds no match. Once a payslip is found, daily and hourly payments each run the same lookup: a
 * GUID-shaped key, then the employee's own rates, then rates with no employee. The chosen rate, or
 * the absence of one, then picks one of seven rate settings before the item is recalculated.
 * Additions and deductions resolve a type by GUID key or by name, and items with department
 * associations can be pinned to one named department. The import values are cleared at the end
 * whatever the outcome, and the return value says whether a payslip was matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.UK.BrightPay.Data
{
    internal static class IImportablePayslipItemExtensions
    {
        /// <summary>
        /// Returns true only when an open payslip was matched; every later step depends on
        /// item.Payslip being set.
        /// </summary>
        internal static bool OnImport(this IImportablePayslipItem item, Period period)
        {
            var result = false;
            // Keys are tried in order: NINumber, WorksNumber, Name plus Surname, Surname alone,
            // Name alone; only the first key present with a non-null value is used.
            if (item.ImportValues.ContainsKey("NINumber") && item.ImportValues["NINumber"] != null)
            {
                // Spaces are removed from both sides and case is ignored, so an import value of
                // "ab 12 34 56 c" matches an employee number stored as "AB123456C"; employees with
                // no NI number are skipped.
                item.Payslip = period.Payslips.FirstOrDefault(e => e.IsOpen && !string.IsNullOrEmpty(e.Employee.NationalInsuranceNumber) && string.Compare(e.Employee.NationalInsuranceNumber.Replace(" ", string.Empty), item.ImportValues["NINumber"].ToString().Replace(" ", string.Empty), StringComparison.OrdinalIgnoreCase) == 0);
            }
            else if (item.ImportValues.ContainsKey("WorksNumber") && item.ImportValues["WorksNumber"] != null)
            {
                // Works numbers are compared after trimming and without regard to case, so " w17 "
                // matches "W17".
                item.Payslip = period.Payslips.FirstOrDefault(e => e.IsOpen && !string.IsNullOrEmpty(e.Employee.WorksNumber) && string.Compare(e.Employee.WorksNumber.Trim(), item.ImportValues["WorksNumber"].ToString().Trim(), StringComparison.OrdinalIgnoreCase) == 0);
            }
            else if (item.ImportValues.ContainsKey("Name") && item.ImportValues["Name"] != null && item.ImportValues.ContainsKey("Surname") && item.ImportValues["Surname"] != null)
            {
                var name = item.ImportValues["Name"].ToString().Trim();
                var surname = item.ImportValues["Surname"].ToString().Trim();
                // An open payslip matches when the surname matches and the name is the full first
                // name, its first letter, or that letter plus a dot; for an employee named John
                // Smith, import names "John", "j" and "J." all match.
                item.Payslip = period.Payslips.FirstOrDefault(e =>
                                    e.IsOpen && (
                                        string.Compare(e.Employee.Name, name, StringComparison.OrdinalIgnoreCase) == 0 &&
                                        string.Compare(e.Employee.Surname, surname, StringComparison.OrdinalIgnoreCase) == 0 ||
                                        string.Compare(e.Employee.Name.Substring(0, 1), name, StringComparison.OrdinalIgnoreCase) == 0 &&
                                        string.Compare(e.Employee.Surname, surname, StringComparison.OrdinalIgnoreCase) == 0 ||
                                        string.Compare(e.Employee.Name.Substring(0, 1) + ".", name, StringComparison.OrdinalIgnoreCase) == 0 &&
                                        string.Compare(e.Employee.Surname, surname, StringComparison.OrdinalIgnoreCase) == 0));
            }
            else if (item.ImportValues.ContainsKey("Surname") && item.ImportValues["Surname"] != null)
            {
                // Here the surname is compared as given, without trimming, ignoring case.
                item.Payslip = period.Payslips.FirstOrDefault(e => e.IsOpen && string.Compare(e.Employee.Surname, item.ImportValues["Surname"].ToString(), StringComparison.OrdinalIgnoreCase) == 0);
            }
            else if (item.ImportValues.ContainsKey("Name") && item.ImportValues["Name"] != null)
            {
                item.Payslip = period.Payslips.FirstOrDefault(e => e.IsOpen && string.Compare(e.Employee.Name, item.ImportValues["Name"].ToString(), StringComparison.OrdinalIgnoreCase) == 0);
            }
            // Nothing below runs without a payslip, so an unmatched item keeps only its cleared
            // import values and the method returns false.
            if (item.Payslip != null)
            {
                // The item is placed after the existing items of the same runtime type on the
                // payslip.
                item.Order = item.Payslip.GetItemsMaxOrder(item.GetType()) + 1;
                var _dailyPayment = item as DailyPayment;
                if (_dailyPayment != null)
                {
                    DailyRate _dailyRate = null;
                    // Any import key shaped like a GUID (32 hex digits, optionally hyphenated and
                    // wrapped in braces or parentheses) is taken as the id of a saved daily rate;
                    // the first such key wins.
                    var __dgKey = _dailyPayment.ImportValues.FirstOrDefault(e => Regex.IsMatch(e.Key, "^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).Key;
                    if (!string.IsNullOrEmpty(__dgKey) && __dgKey != default(KeyValuePair<string, object>).Key)
                    {
                        // Brackets are stripped so the key can be compared ordinally with the
                        // stored Guid string, which is case-sensitive.
                        var __dKey = __dgKey.Trim(new[] { '{', '}', '(', ')' });
                        _dailyRate = period.Context.Local<DailyRate>().FirstOrDefault(e => string.Equals(e.Guid, __dKey, StringComparison.Ordinal));
                    }
                    // Without a GUID match, the lookup searches the employee's own daily rates
                    // first and then rates with no employee, matching on CustomDescription, on
                    // CustomRate, or on both.
                    if (_dailyRate == null)
                    {
                        if (!string.IsNullOrEmpty(_dailyPayment.Description))
                        {
                            if (_dailyPayment.CustomRate != null)
                            {
                                _dailyRate = _dailyPayment.Payslip.Employee.DailyRates.FirstOrDefault(e => e.Rate == _dailyPayment.CustomRate.Value && string.Compare(e.Description, _dailyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0) ??
                                    _dailyPayment.Payslip.Context.Local<DailyRate>().FirstOrDefault(e => e.Employee == null && e.Rate == _dailyPayment.CustomRate.Value && string.Compare(e.Description, _dailyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0);
                            }
                            else
                            {
                                _dailyRate = _dailyPayment.Payslip.Employee.DailyRates.FirstOrDefault(e => string.Compare(e.Description, _dailyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0) ??
                                    _dailyPayment.Payslip.Context.Local<DailyRate>().FirstOrDefault(e => e.Employee == null && string.Compare(e.Description, _dailyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0);
                            }
                        }
                        else if (_dailyPayment.CustomRate != null)
                        {
                            // With no description, a rate is matched by value alone, so the first
                            // saved rate with the same amount is chosen.
                            _dailyRate = _dailyPayment.Payslip.Employee.DailyRates.FirstOrDefault(e => e.Rate == _dailyPayment.CustomRate.Value) ??
                                _dailyPayment.Payslip.Context.Local<DailyRate>().FirstOrDefault(e => e.Employee == null && e.Rate == _dailyPayment.CustomRate.Value);
                        }
                    }
                    // The branches run in order: a saved rate links to that rate and takes its
                    // settings, and each later branch decides between a custom rate and the
                    // payslip's standard daily rate.
                    if (_dailyRate != null)
                    {
                        _dailyPayment.IsUsingStandardRate = false;
                        _dailyPayment.DailyRate = _dailyRate;
                        _dailyPayment.Multiplier = decimal.One;
                        _dailyPayment.UseRateSettings(_dailyRate);
                        _dailyPayment.CustomRate = null;
                        _dailyPayment.CustomDescription = null;
                        _dailyPayment.CustomIsOvertime = null;
                    }
                    else if (_dailyPayment.CustomRate != null && !string.IsNullOrEmpty(_dailyPayment.CustomDescription))
                    {
                        _dailyPayment.IsUsingStandardRate = false;
                        _dailyPayment.CustomRate = _dailyPayment.CustomRate * _dailyPayment.Multiplier;
                        _dailyPayment.Multiplier = decimal.One;
                        _dailyPayment.CustomIsOvertime = false;
                    }
                    else if (_dailyPayment.CustomRate != null && _dailyPayment.Payslip.DailyRate == _dailyPayment.CustomRate.Value)
                    {
                        _dailyPayment.IsUsingStandardRate = true;
                        _dailyPayment.DailyRateId = null;
                        _dailyPayment.CustomRate = null;
                        _dailyPayment.CustomDescription = null;
                        _dailyPayment.CustomIsOvertime = null;
                    }
                    else if (_dailyPayment.CustomRate != null && _dailyPayment.Payslip.DailyRate == decimal.Zero)
                    {
                        _dailyPayment.Payslip.DailyRate = _dailyPayment.CustomRate.Value / _dailyPayment.Multiplier;
                        _dailyPayment.IsUsingStandardRate = true;
                        _dailyPayment.CustomRate = null;
                        _dailyPayment.CustomDescription = null;
                        _dailyPayment.CustomIsOvertime = null;
                    }
                    else if (_dailyPayment.CustomRate == null && _dailyPayment.Payslip.DailyRate != decimal.Zero)
                    {
                        _dailyPayment.IsUsingStandardRate = true;
                        _dailyPayment.CustomRate = null;
                        _dailyPayment.CustomDescription = null;
                        _dailyPayment.CustomIsOvertime = null;
                    }
                    else if (_dailyPayment.CustomRate != null)
                    {
                        _dailyPayment.IsUsingStandardRate = false;
                        _dailyPayment.CustomRate = _dailyPayment.CustomRate * _dailyPayment.Multiplier;
                        _dailyPayment.Multiplier = decimal.One;
                        _dailyPayment.CustomIsOvertime = false;
                    }
                    else
                    {
                        // With neither a custom nor a standard rate, the standard rate is set to
                        // zero and the multiplier reset to one.
                        _dailyPayment.Payslip.DailyRate = decimal.Zero;
                        _dailyPayment.IsUsingStandardRate = true;
                        _dailyPayment.Multiplier = decimal.One;
                        _dailyPayment.CustomRate = null;
                        _dailyPayment.CustomDescription = null;
                        _dailyPayment.CustomIsOvertime = null;
                    }
                    // Recalculation comes after every rate field is settled so the amount reflects
                    // the chosen branch.
                    _dailyPayment.Calculate();
                }
                var _hourlyPayment = item as HourlyPayment;
                if (_hourlyPayment != null)
                {
                    HourlyRate _hourlyRate = null;
                    // Hourly payments use the same GUID-key lookup as daily payments, against
                    // saved hourly rates.
                    var __hgKey = _hourlyPayment.ImportValues.FirstOrDefault(e => Regex.IsMatch(e.Key, "^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).Key;
                    if (!string.IsNullOrEmpty(__hgKey) && __hgKey != default(KeyValuePair<string, object>).Key)
                    {
                        var __hKey = __hgKey.Trim(new[] { '{', '}', '(', ')' });
                        _hourlyRate = period.Context.Local<HourlyRate>().FirstOrDefault(e => string.Equals(e.Guid, __hKey, StringComparison.Ordinal));
                    }
                    if (_hourlyRate == null)
                    {
                        if (!string.IsNullOrEmpty(_hourlyPayment.Description))
                        {
                            if (_hourlyPayment.CustomRate != null)
                            {
                                _hourlyRate = _hourlyPayment.Payslip.Employee.HourlyRates.FirstOrDefault(e => e.Rate == _hourlyPayment.CustomRate.Value && string.Compare(e.Description, _hourlyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0) ??
                                    _hourlyPayment.Payslip.Context.Local<HourlyRate>().FirstOrDefault(e => e.Employee == null && e.Rate == _hourlyPayment.CustomRate.Value && string.Compare(e.Description, _hourlyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0);
                            }
                            else
                            {
                                _hourlyRate = _hourlyPayment.Payslip.Employee.HourlyRates.FirstOrDefault(e => string.Compare(e.Description, _hourlyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0) ??
                                    _hourlyPayment.Payslip.Context.Local<HourlyRate>().FirstOrDefault(e => e.Employee == null && string.Compare(e.Description, _hourlyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0);
                            }
                        }
                        else if (_hourlyPayment.CustomRate != null && _hourlyPayment.CustomRate.Value != item.Payslip.HourlyRate)
                        {
                            _hourlyRate = _hourlyPayment.Payslip.Employee.HourlyRates.FirstOrDefault(e => e.Rate == _hourlyPayment.CustomRate.Value) ??
                                _hourlyPayment.Payslip.Context.Local<HourlyRate>().FirstOrDefault(e => e.Employee == null && e.Rate == _hourlyPayment.CustomRate.Value);
                        }
                    }
                    // The branch order and effects mirror the daily payment, applied to
                    // HourlyRate, HourlyRateId and the payslip's standard hourly rate.
                    if (_hourlyRate != null)
                    {
                        _hourlyPayment.IsUsingStandardRate = false;
                        _hourlyPayment.HourlyRate = _hourlyRate;
                        _hourlyPayment.Multiplier = decimal.One;
                        _hourlyPayment.UseRateSettings(_hourlyRate);
                        _hourlyPayment.CustomRate = null;
                        _hourlyPayment.CustomDescription = null;
                        _hourlyPayment.CustomIsOvertime = null;
                    }
                    else if (_hourlyPayment.CustomRate != null && !string.IsNullOrEmpty(_hourlyPayment.CustomDescription))
                    {
                        _hourlyPayment.IsUsingStandardRate = false;
                        _hourlyPayment.CustomRate = _hourlyPayment.CustomRate * _hourlyPayment.Multiplier;
                        _hourlyPayment.Multiplier = decimal.One;
                        _hourlyPayment.CustomIsOvertime = false;
                    }
                    else if (_hourlyPayment.CustomRate != null && _hourlyPayment.Payslip.HourlyRate == _hourlyPayment.CustomRate.Value)
                    {
                        _hourlyPayment.IsUsingStandardRate = true;
                        _hourlyPayment.HourlyRateId = null;
                        _hourlyPayment.CustomRate = null;
                        _hourlyPayment.CustomDescription = null;
                        _hourlyPayment.CustomIsOvertime = null;
                    }
                    else if (_hourlyPayment.CustomRate != null && _hourlyPayment.Payslip.HourlyRate == decimal.Zero)
                    {
                        // A custom hourly rate of 20 with multiplier 2 gives the payslip a
                        // standard hourly rate of 10.
                        _hourlyPayment.Payslip.HourlyRate = _hourlyPayment.CustomRate.Value / _hourlyPayment.Multiplier;
                        _hourlyPayment.IsUsingStandardRate = true;
                        _hourlyPayment.CustomRate = null;
                        _hourlyPayment.CustomDescription = null;
                        _hourlyPayment.CustomIsOvertime = null;
                    }
                    else if (_hourlyPayment.CustomRate == null && _hourlyPayment.Payslip.HourlyRate != decimal.Zero)
                    {
                        _hourlyPayment.IsUsingStandardRate = true;
                        _hourlyPayment.CustomRate = null;
                        _hourlyPayment.CustomDescription = null;
                        _hourlyPayment.CustomIsOvertime = null;
                    }
                    else if (_hourlyPayment.CustomRate != null)
                    {
                        _hourlyPayment.IsUsingStandardRate = false;
                        _hourlyPayment.CustomRate = _hourlyPayment.CustomRate * _hourlyPayment.Multiplier;
                        _hourlyPayment.Multiplier = decimal.One;
                        _hourlyPayment.CustomIsOvertime = false;
                    }
                    else
                    {
                        _hourlyPayment.Payslip.HourlyRate = decimal.Zero;
                        _hourlyPayment.IsUsingStandardRate = true;
                        _hourlyPayment.Multiplier = decimal.One;
                        _hourlyPayment.CustomRate = null;
                        _hourlyPayment.CustomDescription = null;
                        _hourlyPayment.CustomIsOvertime = null;
                    }
                    // Recalculation again follows the final choice of rate.
                    _hourlyPayment.Calculate();
                }
                var _addition = item as Addition;
                if (_addition != null)
                {
                    AdditionType _additionType = null;
                    // Additions look up a type first by GUID-shaped key and then by a
                    // case-insensitive name equal to the description, considering only types
                    // available to employees.
                    var __addGKey = _addition.ImportValues.FirstOrDefault(e => Regex.IsMatch(e.Key, "^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).Key;
                    if (!string.IsNullOrEmpty(__addGKey) && __addGKey != default(KeyValuePair<string, object>).Key)
                    {
                        var __addKey = __addGKey.Trim(new[] { '{', '}', '(', ')' });
                        _additionType = period.Context.Local<AdditionType>().FirstOrDefault(e => e.IsAvailableToEmployees && string.Equals(e.Guid, __addKey, StringComparison.Ordinal));
                    }
                    if (_additionType == null && !string.IsNullOrEmpty(_addition.Description))
                    {
                        _additionType = period.Context.Local<AdditionType>().FirstOrDefault(e => e.IsAvailableToEmployees && string.Equals(e.Name, _addition.Description, StringComparison.OrdinalIgnoreCase));
                    }
                    // When no type is found, the addition keeps its imported values and is not
                    // recalculated here.
                    if (_additionType != null)
                    {
                        // The imported amount is passed back in, so applying the type keeps the
                        // amount from the file.
                        _addition.UseAdditionType(_additionType, _addition.Amount);
                        _addition.Calculate();
                    }
                }
                var _deduction = item as Deduction;
                if (_deduction != null)
                {
                    DeductionType _deductionType = null;
                    // Deductions follow the same GUID-then-name lookup as additions, over
                    // deduction types available to employees.
                    var __dedGKey = _deduction.ImportValues.FirstOrDefault(e => Regex.IsMatch(e.Key, "^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).Key;
                    if (!string.IsNullOrEmpty(__dedGKey) && __dedGKey != default(KeyValuePair<string, object>).Key)
                    {
                        var __dedKey = __dedGKey.Trim(new[] { '{', '}', '(', ')' });
                        _deductionType = period.Context.Local<DeductionType>().FirstOrDefault(e => e.IsAvailableToEmployees && string.Equals(e.Guid, __dedKey, StringComparison.Ordinal));
                    }
                    if (_deductionType == null && !string.IsNullOrEmpty(_deduction.Description))
                    {
                        _deductionType = period.Context.Local<DeductionType>().FirstOrDefault(e => e.IsAvailableToEmployees && string.Equals(e.Name, _deduction.Description, StringComparison.OrdinalIgnoreCase));
                    }
                    if (_deductionType != null)
                    {
                        _deduction.UseDeductionType(_deductionType, _deduction.Amount);
                        _deduction.Calculate();
                    }
                }
                // Items with department associations first copy the associations of their
                // statement, so any department choice below starts from those weightings.
                var _iPayslipItemDepartmentAssociations = item as IStatementItemWithDepartmentAssociations;
                if (_iPayslipItemDepartmentAssociations != null)
                {
                    _iPayslipItemDepartmentAssociations.CopyStatementDepartmentAssociations();
                    // A named department is applied only when the item has more than one
                    // association; with one association there is nothing to choose between.
                    if (item.ImportValues.ContainsKey("Department") && item.ImportValues["Department"] != null && !string.IsNullOrWhiteSpace(item.ImportValues["Department"].ToString()) && _iPayslipItemDepartmentAssociations.DepartmentAssociations.Count() > 1)
                    {
                        // The department name is matched after trimming the import value and
                        // ignoring case; an unknown name leaves the copied weightings as they are.
                        var _departmentAssociation = _iPayslipItemDepartmentAssociations.DepartmentAssociations.FirstOrDefault(e => string.Compare(e.Department.Name, item.ImportValues["Department"].ToString().Trim(), StringComparison.OrdinalIgnoreCase) == 0);
                        if (_departmentAssociation != null)
                        {
                            // The named department takes the whole weighting and every other
                            // department is set to zero, so the weights still add up to one.
                            _departmentAssociation.Weighting = decimal.One;
                            foreach (var _otherDepartmentAssociation in _iPayslipItemDepartmentAssociations.DepartmentAssociations.Where(e => e.DepartmentId != _departmentAssociation.DepartmentId))
                            {
                                _otherDepartmentAssociation.Weighting = decimal.Zero;
                            }
                        }
                    }
                }
                var _iPayslipItem = item as IPayslipItem;
                if (_iPayslipItem != null)
                {
                    // For IPayslipItem items, the order is set one past the highest order among
                    // all of the payslip's items, not only those of this type.
                    _iPayslipItem.Order = item.Payslip.IPayslipItems.Max(e => e.Order) + 1;
                }
                result = true;
            }
            // Import values are cleared whether or not a payslip matched, so the item cannot be
            // matched again from the same values.
            item.ImportValues = null;
            return result;
        }
    }
}
