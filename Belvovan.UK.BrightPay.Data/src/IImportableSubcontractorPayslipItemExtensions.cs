/*
 * Attaches one imported payslip item to an open subcontractor payslip and turns its raw import
 * values into linked rates, types and settings. A payslip is matched by UTR when the import has
 * one, otherwise by trading name. The item then either uses that payslip or gets a new one created
 * for the matched subcontractor in the given tax period. Daily and hourly payments resolve a
 * stored rate, additions and deductions resolve a type, and department weightings, cost of
 * materials and VAT are copied across. The raw import values are cleared on every path, and the
 * result tells whether a payslip was found.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Text.RegularExpressions;

namespace Belvovan.UK.BrightPay.Data
{
	internal static class IImportableSubcontractorPayslipItemExtensions
	{
		/// <summary>
		/// Returns true only when an open payslip delegate matched; otherwise the item is left
		/// unattached but still loses its ImportValues.
		/// </summary>
		internal static bool OnImport(this IImportableSubcontractorPayslipItem item, Entities context, TaxPeriod taxPeriod, IEnumerable<ISubcontractorPayslipDelegate> subcontractorPayslipDelegates)
		{
			bool imported = false;
			ISubcontractorPayslipDelegate subcontractorPayslipDelegate = null;

			// A non-null Utr value decides the lookup on its own, so when a UTR is given but
			// matches no open delegate, the trading name is never tried.
			if (item.ImportValues.ContainsKey("Utr") && item.ImportValues["Utr"] != null)
			{
				// The UTR match ignores case but not surrounding spaces, and delegates with an
				// empty UTR never match.
				subcontractorPayslipDelegate = subcontractorPayslipDelegates.FirstOrDefault(e => e.IsOpen && !string.IsNullOrEmpty(e.Subcontractor.Utr) && string.Equals(e.Subcontractor.Utr, item.ImportValues["Utr"].ToString(), StringComparison.OrdinalIgnoreCase));
			}
			else if (item.ImportValues.ContainsKey("TradingName") && item.ImportValues["TradingName"] != null)
			{
				// Both trading names are trimmed before the case-insensitive compare, so " Acme
				// Ltd " matches "acme ltd".
				subcontractorPayslipDelegate = subcontractorPayslipDelegates.FirstOrDefault(e => e.IsOpen && !string.IsNullOrEmpty(e.Subcontractor.TradingName) && string.Equals(e.Subcontractor.TradingName.Trim(), item.ImportValues["TradingName"].ToString().Trim(), StringComparison.OrdinalIgnoreCase));
			}

			if (subcontractorPayslipDelegate != null)
			{
				// A delegate that already is a payslip is reused, while a plain delegate has a
				// fresh payslip created from its subcontractor for this tax period.
				if (subcontractorPayslipDelegate is SubcontractorPayslip)
				{
					item.SubcontractorPayslip = (SubcontractorPayslip)subcontractorPayslipDelegate;
				}
				else if (subcontractorPayslipDelegate is SubcontractorPayslipDelegate)
				{
					item.SubcontractorPayslip = subcontractorPayslipDelegate.Subcontractor.CreatePayslip(taxPeriod);
				}

				// Places the item after the others of its own runtime type; with an existing
				// maximum of 3 it gets 4. The order is set again near the end for items that are
				// ISubcontractorPayslipItem.
				item.Order = item.SubcontractorPayslip.GetItemsMaxOrder(item.GetType()) + 1;

				if (item is DailyPayment dailyPayment)
				{
					DailyRate newDailyRate = null;

					// The GUID is taken from the first import key, not value, that looks like a
					// GUID. Braces or parentheses and hyphens are optional, so "{0A1B…}" and
					// "0a1b…" both qualify. If no key matches, the default pair's key is null.
					string guid = dailyPayment.ImportValues.FirstOrDefault(e => System.Text.RegularExpressions.Regex.IsMatch(e.Key, "^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).Key;

					if (!string.IsNullOrEmpty(guid) && !string.Equals(guid, default(KeyValuePair<string, object>).Key))
					{
						// Only the brackets are removed, and the compare below is exact, so the
						// key's case and hyphens must equal the stored Guid text.
						guid = guid.Trim('{', '}', '(', ')');

						newDailyRate = context.Local<DailyRate>().FirstOrDefault(e => string.Equals(e.Guid, guid));
					}

					// If no rate matches by GUID, the fallback compares CustomDescription, and the
					// rate too when CustomRate is set. It searches the subcontractor's own rates
					// first, then loaded rates that belong to no subcontractor.
					if (newDailyRate == null)
					{
						if (!string.IsNullOrEmpty(dailyPayment.Description))
						{
							if (dailyPayment.CustomRate != null)
							{
								newDailyRate = dailyPayment.SubcontractorPayslip.Subcontractor.DailyRates.FirstOrDefault(e => e.Rate == dailyPayment.CustomRate.Value && string.Compare(e.Description, dailyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0)
								?? context.Local<DailyRate>().FirstOrDefault(e => e.Subcontractor == null && e.Rate == dailyPayment.CustomRate.Value && string.Compare(e.Description, dailyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0);
							}
							else
							{
								newDailyRate = dailyPayment.SubcontractorPayslip.Subcontractor.DailyRates.FirstOrDefault(e => string.Compare(e.Description, dailyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0)
								?? context.Local<DailyRate>().FirstOrDefault(e => e.Subcontractor == null && string.Compare(e.Description, dailyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0);
							}
						}
						else if (dailyPayment.CustomRate != null)
						{
							// With no description, only the rate value is matched, so the first
							// rate with an equal amount wins.
							newDailyRate = dailyPayment.SubcontractorPayslip.Subcontractor.DailyRates.FirstOrDefault(e => e.Rate == dailyPayment.CustomRate.Value)
							?? context.Local<DailyRate>().FirstOrDefault(e => e.Subcontractor == null && e.Rate == dailyPayment.CustomRate.Value);
						}
					}

					// The branches are checked in order. A matched stored rate takes over the
					// payment: the multiplier resets to 1, the rate's settings are applied, and
					// the custom fields are cleared.
					if (newDailyRate != null)
					{
						dailyPayment.IsUsingStandardRate = false;
						dailyPayment.DailyRate = newDailyRate;
						dailyPayment.Multiplier = 1m;
						dailyPayment.UseRateSettings(newDailyRate);
						dailyPayment.CustomRate = null;
						dailyPayment.CustomDescription = null;
						dailyPayment.CustomIsOvertime = null;
					}
					else if (dailyPayment.CustomRate != null && !string.IsNullOrEmpty(dailyPayment.CustomDescription))
					{
						// A described custom rate stays custom with the multiplier folded into it:
						// CustomRate 100 with Multiplier 1.5 becomes 150 with Multiplier 1.
						dailyPayment.IsUsingStandardRate = false;
						dailyPayment.CustomRate = dailyPayment.CustomRate * dailyPayment.Multiplier;
						dailyPayment.Multiplier = 1m;
						dailyPayment.CustomIsOvertime = false;
					}
					else if (dailyPayment.CustomRate != null && item.SubcontractorPayslip.DailyRate == dailyPayment.CustomRate)
					{
						// A custom rate equal to the payslip's standard rate is turned into a
						// standard-rate payment, and the multiplier is kept.
						dailyPayment.IsUsingStandardRate = true;
						dailyPayment.DailyRateId = null;
						dailyPayment.CustomRate = null;
						dailyPayment.CustomDescription = null;
						dailyPayment.CustomIsOvertime = null;
					}
					else if (dailyPayment.CustomRate != null && item.SubcontractorPayslip.DailyRate == 0m)
					{
						// When the payslip has no standard rate yet, it is derived from the
						// payment: 150 at Multiplier 1.5 sets the standard rate to 100. The
						// payment then stays at 1.5 times standard.
						item.SubcontractorPayslip.DailyRate = dailyPayment.CustomRate.Value / dailyPayment.Multiplier;
						dailyPayment.IsUsingStandardRate = true;
						dailyPayment.CustomRate = null;
						dailyPayment.CustomDescription = null;
						dailyPayment.CustomIsOvertime = null;
					}
					else if (dailyPayment.CustomRate == null && item.SubcontractorPayslip.DailyRate != 0m)
					{
						// No custom rate, but the payslip already has a standard rate, so the
						// payment simply uses it.
						dailyPayment.IsUsingStandardRate = true;
						dailyPayment.CustomRate = null;
						dailyPayment.CustomDescription = null;
						dailyPayment.CustomIsOvertime = null;
					}
					else if (dailyPayment.CustomRate != null)
					{
						// A custom rate that differs from a nonzero standard rate and has no
						// description stays custom, with the multiplier folded in as above.
						dailyPayment.IsUsingStandardRate = false;
						dailyPayment.CustomRate = dailyPayment.CustomRate * dailyPayment.Multiplier;
						dailyPayment.Multiplier = 1m;
						dailyPayment.CustomIsOvertime = false;
					}
					else
					{
						// No rate from any source: the payment uses a zero standard rate with
						// Multiplier 1.
						item.SubcontractorPayslip.DailyRate = 0m;
						dailyPayment.IsUsingStandardRate = true;
						dailyPayment.Multiplier = 1m;
						dailyPayment.CustomRate = null;
						dailyPayment.CustomDescription = null;
						dailyPayment.CustomIsOvertime = null;
					}

					// Recalculates only after the rate source, multiplier and custom fields are
					// final.
					dailyPayment.Calculate();
				}

				if (item is HourlyPayment hourlyPayment)
				{
					// The hourly steps mirror the daily ones exactly, using hourly rates and the
					// payslip's hourly standard rate.
					HourlyRate newHourlyRate = null;

					string guid = hourlyPayment.ImportValues.FirstOrDefault(e => System.Text.RegularExpressions.Regex.IsMatch(e.Key, "^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).Key;

					if (!string.IsNullOrEmpty(guid) && !string.Equals(guid, default(KeyValuePair<string, object>).Key))
					{
						guid = guid.Trim('{', '}', '(', ')');

						newHourlyRate = context.Local<HourlyRate>().FirstOrDefault(e => string.Equals(e.Guid, guid));
					}

					if (newHourlyRate == null)
					{
						if (!string.IsNullOrEmpty(hourlyPayment.Description))
						{
							if (hourlyPayment.CustomRate != null)
							{
								newHourlyRate = hourlyPayment.SubcontractorPayslip.Subcontractor.HourlyRates.FirstOrDefault(e => e.Rate == hourlyPayment.CustomRate.Value && string.Compare(e.Description, hourlyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0)
								?? context.Local<HourlyRate>().FirstOrDefault(e => e.Subcontractor == null && e.Rate == hourlyPayment.CustomRate.Value && string.Compare(e.Description, hourlyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0);
							}
							else
							{
								newHourlyRate = hourlyPayment.SubcontractorPayslip.Subcontractor.HourlyRates.FirstOrDefault(e => string.Compare(e.Description, hourlyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0)
									?? context.Local<HourlyRate>().FirstOrDefault(e => e.Subcontractor == null && string.Compare(e.Description, hourlyPayment.CustomDescription, StringComparison.OrdinalIgnoreCase) == 0);
							}
						}
						else if (hourlyPayment.CustomRate != null)
						{
							newHourlyRate = hourlyPayment.SubcontractorPayslip.Subcontractor.HourlyRates.FirstOrDefault(e => e.Rate == hourlyPayment.CustomRate.Value)
							?? context.Local<HourlyRate>().FirstOrDefault(e => e.Subcontractor == null && e.Rate == hourlyPayment.CustomRate.Value);
						}
					}

					if (newHourlyRate != null)
					{
						hourlyPayment.IsUsingStandardRate = false;
						hourlyPayment.HourlyRate = newHourlyRate;
						hourlyPayment.Multiplier = 1m;
						hourlyPayment.UseRateSettings(newHourlyRate);
						hourlyPayment.CustomRate = null;
						hourlyPayment.CustomDescription = null;
						hourlyPayment.CustomIsOvertime = null;
					}
					else if (hourlyPayment.CustomRate != null && !string.IsNullOrEmpty(hourlyPayment.CustomDescription))
					{
						hourlyPayment.IsUsingStandardRate = false;
						hourlyPayment.CustomRate = hourlyPayment.CustomRate * hourlyPayment.Multiplier;
						hourlyPayment.Multiplier = 1m;
						hourlyPayment.CustomIsOvertime = false;
					}
					else if (hourlyPayment.CustomRate != null && item.SubcontractorPayslip.HourlyRate == hourlyPayment.CustomRate)
					{
						hourlyPayment.IsUsingStandardRate = true;
						hourlyPayment.HourlyRateId = null;
						hourlyPayment.CustomRate = null;
						hourlyPayment.CustomDescription = null;
						hourlyPayment.CustomIsOvertime = null;
					}
					else if (hourlyPayment.CustomRate != null && item.SubcontractorPayslip.HourlyRate == 0m)
					{
						item.SubcontractorPayslip.HourlyRate = hourlyPayment.CustomRate.Value / hourlyPayment.Multiplier;
						hourlyPayment.IsUsingStandardRate = true;
						hourlyPayment.CustomRate = null;
						hourlyPayment.CustomDescription = null;
						hourlyPayment.CustomIsOvertime = null;
					}
					else if (hourlyPayment.CustomRate == null && item.SubcontractorPayslip.HourlyRate != 0m)
					{
						hourlyPayment.IsUsingStandardRate = true;
						hourlyPayment.CustomRate = null;
						hourlyPayment.CustomDescription = null;
						hourlyPayment.CustomIsOvertime = null;
					}
					else if (hourlyPayment.CustomRate != null)
					{
						hourlyPayment.IsUsingStandardRate = false;
						hourlyPayment.CustomRate = hourlyPayment.CustomRate * hourlyPayment.Multiplier;
						hourlyPayment.Multiplier = 1m;
						hourlyPayment.CustomIsOvertime = false;
					}
					else
					{
						item.SubcontractorPayslip.HourlyRate = 0m;
						hourlyPayment.IsUsingStandardRate = true;
						hourlyPayment.Multiplier = 1m;
						hourlyPayment.CustomRate = null;
						hourlyPayment.CustomDescription = null;
						hourlyPayment.CustomIsOvertime = null;
					}

					hourlyPayment.Calculate();
				}

				if (item is Addition addition)
				{
					AdditionType additionType = null;

					// Addition types are matched by GUID key and must be available to
					// subcontractors, and the GUID compare is exact.
					string guid = addition.ImportValues.FirstOrDefault(e => System.Text.RegularExpressions.Regex.IsMatch(e.Key, "^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).Key;

					if (!string.IsNullOrEmpty(guid) && !string.Equals(guid, default(KeyValuePair<string, object>).Key))
					{
						guid = guid.Trim('{', '}', '(', ')');

						additionType = context.Local<AdditionType>().FirstOrDefault(e => e.IsAvailableToSubcontractors && string.Equals(e.Guid, guid, StringComparison.Ordinal));
					}

					if (additionType == null && !string.IsNullOrEmpty(addition.Description))
					{
						// The fallback matches the type name to the addition's Description,
						// ignoring case.
						additionType = context.Local<AdditionType>().FirstOrDefault(e => e.IsAvailableToSubcontractors && string.Equals(e.Name, addition.Description, StringComparison.OrdinalIgnoreCase));
					}

					if (additionType != null)
					{
						// Passing the current Amount keeps the imported amount while the type's
						// settings are applied. Without a matching type, the addition keeps its
						// imported fields and is not recalculated here.
						addition.UseAdditionType(additionType, addition.Amount);
						addition.Calculate();
					}
				}

				if (item is Deduction deduction)
				{
					DeductionType deductionType = null;

					string guid = deduction.ImportValues.FirstOrDefault(e => System.Text.RegularExpressions.Regex.IsMatch(e.Key, "^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).Key;

					if (!string.IsNullOrEmpty(guid) && !string.Equals(guid, default(KeyValuePair<string, object>).Key))
					{
						guid = guid.Trim('{', '}', '(', ')');

						// Deduction types follow the same GUID-then-name lookup as additions,
						// limited to types available to subcontractors.
						deductionType = context.Local<DeductionType>().FirstOrDefault(e => e.IsAvailableToSubcontractors && string.Equals(e.Guid, guid, StringComparison.Ordinal));
					}

					if (deductionType == null && !string.IsNullOrEmpty(deduction.Description))
					{
						deductionType = context.Local<DeductionType>().FirstOrDefault(e => e.IsAvailableToSubcontractors && string.Equals(e.Name, deduction.Description, StringComparison.OrdinalIgnoreCase));
					}

					if (deductionType != null)
					{
						deduction.UseDeductionType(deductionType, deduction.Amount);
						deduction.Calculate();
					}
				}

				if (item is IStatementItemWithDepartmentAssociations itemWithDepartmentAssociations)
				{
					// Department associations are copied first, so there is something to reweight
					// below.
					itemWithDepartmentAssociations.CopyStatementDepartmentAssociations();

					// A Department value is applied only when there is more than one association;
					// a single-department item keeps its copied weighting.
					if (item.ImportValues.ContainsKey("Department") && item.ImportValues["Department"] != null && !string.IsNullOrWhiteSpace(item.ImportValues["Department"].ToString()) && itemWithDepartmentAssociations.DepartmentAssociations.Count() > 1)
					{
						IDepartmentAssociation departmentAssociation = itemWithDepartmentAssociations.DepartmentAssociations.FirstOrDefault(e => string.Compare(e.Department.Name, item.ImportValues["Department"].ToString().Trim(), StringComparison.OrdinalIgnoreCase) == 0);

						if (departmentAssociation != null)
						{
							// The named department gets the whole weighting: with three
							// associations and "Sales" named, the weightings become 1, 0, 0. If no
							// name matches, the copied weightings stay.
							departmentAssociation.Weighting = 1m;

							foreach (IDepartmentAssociation departmentAssociation2 in itemWithDepartmentAssociations.DepartmentAssociations.Where(e => e.DepartmentId != departmentAssociation.DepartmentId))
							{
								departmentAssociation2.Weighting = 0m;
							}
						}
					}
				}

				// The value is parsed with the current culture and skipped if it is not a number.
				// It overwrites the payslip's total, so each imported item carrying it replaces
				// the previous value.
				if (item.ImportValues.ContainsKey("CostOfMaterials") && item.ImportValues["CostOfMaterials"] != null && decimal.TryParse(item.ImportValues["CostOfMaterials"].ToString(), out decimal costOfMaterials))
				{
					item.SubcontractorPayslip.CostOfMaterials = costOfMaterials;
				}

				// VAT is applied only to payslips marked VAT registered; otherwise the imported
				// value is ignored.
				if (item.ImportValues.ContainsKey("Vat") && item.ImportValues["Vat"] != null && item.SubcontractorPayslip.IsVatRegistered && decimal.TryParse(item.ImportValues["Vat"].ToString(), out decimal vat))
				{
					item.SubcontractorPayslip.Vat = vat;
				}

				if (item is ISubcontractorPayslipItem subcontractorPayslipItem)
				{
					// Recomputes the order across all of the payslip's items, replacing the
					// per-type order set earlier.
					subcontractorPayslipItem.Order = item.SubcontractorPayslip.ISubcontractorPayslipItems.Max(e => e.Order) + 1;
				}

				imported = true;
			}

			// The raw values are dropped whether or not a payslip was matched.
			item.ImportValues = null;

			return imported;
		}
	}
}
