/*
 * Builds the nested Dictionary<string, object> of labels and values that a payslip is printed
 * from, covering this payslip and any returned by GetPrePaidPayslips. Flags on Context.Employer
 * decide which rows and sections appear, and several sections also store a boolean Is...Included
 * key for the consumer to test. Most this-period amounts are summed over all listed payslips,
 * while annual leave and year-to-date figures come from the last one. Payment and deduction lines
 * pass through one shared PrintableItemSet, with ExpungeTo called after each group with the
 * section the group belongs to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Belvovan.IE.Workings;
using Belvovan.Utilities;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Payslip : IPayslip, ICloudPayslip
    {
        /// <summary>
        /// Returns a new dictionary on each call. Its nested sections (EmployerLogo,
        /// EmployeeDetails, Payments, Deductions, ThisPeriodTotals and YearToDateTotals) are also
        /// Dictionary&lt;string, object&gt;. Their keys are display labels, and many keys exist
        /// only when a setting or amount calls for them.
        /// </summary>
        public Dictionary<string, object> GetPrintablePayslip()
        {
            // GetPrePaidPayslips is enumerated once here. The resulting list feeds every later sum
            // and comparison, and an empty result leaves allPayslips holding only this payslip.
            var unpaidPayslips = GetPrePaidPayslips().ToList();

            // This payslip comes first, so allPayslips is never empty and every Last() call below
            // finds an element. Comparisons further down test each listed payslip against this
            // payslip's own values.
            var allPayslips = new[] { this }.Concat(unpaidPayslips).ToList();

            // calcPayslip is the last entry, which is this payslip when there are no pre-paid
            // payslips. It supplies the leave-date cut-off and the annual leave figures.
            var calcPayslip = allPayslips.Last();

            // IsOpen is passed through as a value. It also gates annual leave, payment method and
            // pay date further down, where an open payslip gets those flags stored as false.
            var input = new Dictionary<string, object>
            {
                {"IsOpen", IsOpen}
            };

            // Its first Add argument is an order key and its last is a boolean. ExpungeTo is
            // called after each group with the target section dictionary.
            var paymentDictionary = new PrintableItemSet();

            // A stored tax week or month number takes precedence. When it is null, the number is
            // derived from the date GetEstimatedPayDate returns.
            var tw = TaxWeekNumber ?? Constants.GetTaxWeekNumber(GetEstimatedPayDate());
            var tm = TaxMonthNumber ?? Constants.GetTaxMonthNumber(GetEstimatedPayDate());

            // Joins name, optional middle name and surname with single spaces. The middle name and
            // its space are skipped when the setting is off or the value is null or whitespace, so
            // no double space appears.
            input["EmployeeName"] = Employee.Name + " "
                                    + ((Context.Employer.PayslipIsEmployeeMiddleNameIncluded
                                        && !string.IsNullOrWhiteSpace(Employee.MiddleName))
                                        ? Employee.MiddleName + " " : string.Empty)
                                    + Employee.Surname;

            // The flags are tested in a fixed priority: pay-period settings first, then tax-week,
            // then tax-month. Within each level, number plus end date is preferred over end date
            // alone, which is preferred over number alone. The first match wins, so any pay-period
            // flag hides the tax-week and tax-month labels.
            if (Context.Employer.PayslipIsPeriodEndDateIncluded && Context.Employer.PayslipIsPeriodNumberIncluded)
            {
                input["PeriodTypeName"] = Period.Type.Name;
                // With a type named Week and number 12, this gives 'Week 12 (Ending ' followed by
                // the end date in d MMM yyyy form and ')'.
                input["PeriodName"] = string.Format("{0} {1} (Ending {2:d MMM yyyy})",
                    Period.Type.Name,
                    Period.Number,
                    Period.EndDate);
                // PeriodNumber is the pay-period number in these branches but tw or tm in the tax
                // branches, so its meaning depends on which flag matched.
                input["PeriodNumber"] = Period.Number;
            }
            else if (Context.Employer.PayslipIsPeriodEndDateIncluded)
            {
                input["PeriodTypeName"] = Period.Type.Name;
                input["PeriodName"] = string.Format("{0} Ending {1:d MMM yyyy}",
                    Period.Type.Name,
                    Period.EndDate);
                input["PeriodNumber"] = Period.Number;
            }
            else if (Context.Employer.PayslipIsPeriodNumberIncluded)
            {
                input["PeriodTypeName"] = Period.Type.Name;
                input["PeriodName"] = string.Format("{0} {1}",
                    Period.Type.Name,
                    Period.Number);
                input["PeriodNumber"] = Period.Number;
            }
            else if (Context.Employer.PayslipIsTaxWeekEndDateIncluded && Context.Employer.PayslipIsTaxWeekNumberIncluded)
            {
                // Tax-week branches use the literal 'Week' and the number tw. The end date is
                // taken from that week's tax period via Entities.GetTaxPeriod, not from this
                // payslip's Period.
                input["PeriodTypeName"] = @"Week";
                input["PeriodName"] = string.Format("Week {0} (Ending {1:d MMM yyyy})",
                    tw, Entities.GetTaxPeriod(TaxPeriodTypeId.Week, tw).EndDate);
                input["PeriodNumber"] = tw;
            }
            else if (Context.Employer.PayslipIsTaxWeekEndDateIncluded)
            {
                input["PeriodTypeName"] = @"Week";
                input["PeriodName"] = string.Format("Week Ending {0:d MMM yyyy}",
                    Entities.GetTaxPeriod(TaxPeriodTypeId.Week, tw).EndDate);
                input["PeriodNumber"] = tw;
            }
            else if (Context.Employer.PayslipIsTaxWeekNumberIncluded)
            {
                input["PeriodTypeName"] = @"Week";
                input["PeriodName"] = string.Format("Week {0}", tw);
                input["PeriodNumber"] = tw;
            }
            else if (Context.Employer.PayslipIsTaxMonthEndDateIncluded && Context.Employer.PayslipIsTaxMonthNumberIncluded)
            {
                // Tax-month branches mirror the week ones, using 'Month', tm and the end date of
                // the month's tax period.
                input["PeriodTypeName"] = @"Month";
                input["PeriodName"] = string.Format("Month {0} (Ending {1:d MMM yyyy})",
                    tm, Entities.GetTaxPeriod(TaxPeriodTypeId.Month, tm).EndDate);
                input["PeriodNumber"] = tm;
            }
            else if (Context.Employer.PayslipIsTaxMonthEndDateIncluded)
            {
                input["PeriodTypeName"] = @"Month";
                input["PeriodName"] = string.Format("Month Ending {0:d MMM yyyy}",
                    Entities.GetTaxPeriod(TaxPeriodTypeId.Month, tm).EndDate);
                input["PeriodNumber"] = tm;
            }
            else if (Context.Employer.PayslipIsTaxMonthNumberIncluded)
            {
                input["PeriodTypeName"] = @"Month";
                input["PeriodName"] = string.Format("Month {0}", tm);
                input["PeriodNumber"] = tm;
            }
            else
            {
                // When no label flag is set, only PeriodTypeName is written. The PeriodName and
                // PeriodNumber keys are then absent, so a consumer cannot assume they exist.
                input["PeriodTypeName"] = Period.Type.Name;
            }
            input["EmployeeAddressLine1"] = Employee.AddressLine1;
            input["EmployeeAddressLine2"] = Employee.AddressLine2;
            input["EmployeeAddressLine3"] = Employee.AddressLine3;
            // The fourth address line is built from the county: 'County ' plus CountyName when
            // County is set, otherwise null.
            input["EmployeeAddressLine4"] = Employee.County != null ? "County " + Employee.CountyName: null;
            input["EmployeeEircode"] = Employee.Eircode;

            input["EmployerName"] = Context.Employer.Name;
            input["EmployerNumber"] = Context.Employer.EmployerRegistrationNumber;
            // The logo requires both the employer setting and non-null logo data. The result is
            // stored as a boxed bool and read straight back by the cast below.
            input["IsEmployerLogoIncluded"] = Context.Employer.PayslipIsEmployerLogoIncluded && Context.Employer.Logo != null;
            if ((bool) input["IsEmployerLogoIncluded"])
            {
                // This nested dictionary holds the raw Logo data with its width, height and MIME
                // type. The EmployerLogo key exists only when IsEmployerLogoIncluded is true.
                input["EmployerLogo"] = new Dictionary<string, object>();
                var logo = (Dictionary<string, object>) input["EmployerLogo"];
                logo["Data"] = Context.Employer.Logo;
                logo["Width"] = Context.Employer.LogoWidth;
                logo["Height"] = Context.Employer.LogoHeight;
                logo["MimeType"] = Context.Employer.LogoMimeType;
            }

            // Assigning inside the condition stores IsEmployerAddressIncluded and tests it in one
            // step, so the key is always present as true or false. The section needs a non-blank
            // AddressLine1.
            if ((bool)(input["IsEmployerAddressIncluded"] = Context.Employer.PayslipIsEmployerAddressIncluded && !string.IsNullOrWhiteSpace(Context.Employer.AddressLine1)))
            {
                // Each non-blank line, Eircode included, is given a trailing comma. Blank lines
                // are stored as null.
                input["EmployerAddressLine1"] = !string.IsNullOrWhiteSpace(Context.Employer.AddressLine1) ? Context.Employer.AddressLine1 + "," : null;
                input["EmployerAddressLine2"] = !string.IsNullOrWhiteSpace(Context.Employer.AddressLine2) ? Context.Employer.AddressLine2 + "," : null;
                input["EmployerAddressLine3"] = !string.IsNullOrWhiteSpace(Context.Employer.AddressLine3) ? Context.Employer.AddressLine3 + "," : null;
                input["EmployerAddressLine4"] = !string.IsNullOrWhiteSpace(Context.Employer.AddressLine4) ? Context.Employer.AddressLine4 + "," : null;
                input["EmployerEircode"] = !string.IsNullOrWhiteSpace(Context.Employer.Eircode) ? Context.Employer.Eircode + "," : null;
            }

            input["IsBrightPayLogoIncluded"] = Context.Employer.PayslipIsBrightPayLogoIncluded;

            // Maps a display label to a display string. Writes through the indexer replace any
            // earlier value under the same label.
            input["EmployeeDetails"] = new Dictionary<string, object>();
            var employeeDetails = (Dictionary<string, object>)input["EmployeeDetails"];
            if (Context.Employer.PayslipIsEmployeeDateOfBirthIncluded)
            {
                // Add the date of birth, but only if it's not the default value.
                if (Employee.DateOfBirth != null)
                {
                    employeeDetails.AddUnique("Date of birth", Employee.DateOfBirth.Value.ToString("d MMM yyyy"));
                }
            }
            if (Context.Employer.PayslipIsEmployeeGenderIncluded)
            {
                employeeDetails.AddUnique("Gender", Employee.Gender.GetDescription());
            }
            // Stores IsEmployeeAddressIncluded the same way as the employer address flag. A blank
            // AddressLine1 suppresses the Address row even when the setting is on.
            if ((bool)(input["IsEmployeeAddressIncluded"] = Context.Employer.PayslipIsEmployeeAddressIncluded && !string.IsNullOrWhiteSpace(Employee.AddressLine1)))
            {
                employeeDetails.AddUnique("Address", Employee.FullAddress);
            }
            // The PPS number row is written unconditionally, with no setting and no blank check.
            employeeDetails["PPS number"] = Employee.PpsNumber;
            if (Context.Employer.PayslipIsEmployeeWorksNumberIncluded && !string.IsNullOrEmpty(Employee.WorksNumber))
            {
                employeeDetails.AddUnique("Works number", Employee.WorksNumber);
            }
            if (Context.Employer.PayslipIsEmployeeDepartmentIncluded)
            {
                // Only a primary department association is shown. If several are primary, the
                // first in DepartmentAssociations order is used; if none is, the row is left out.
                if (DepartmentAssociations.Any(e => e.IsPrimary))
                {
                    employeeDetails["Department"] = DepartmentAssociations.First(e => e.IsPrimary).Department.Name;
                }
            }
            if (Context.Employer.PayslipIsEmployeeDirectorshipIncluded && IsDirector)
            {
                employeeDetails["Director"] = "Yes";
            }
            // A single row is written when every listed payslip has this payslip's basis. A
            // cumulative basis on a week-53 payslip is displayed as WeekOne.
            if (allPayslips.TrueForAll(e => e.CalculationBasis == CalculationBasis))
            {
                employeeDetails["Calculation basis"] = (CalculationBasis == CalculationBasis.Cumulative && IsWeek53 ? CalculationBasis.WeekOne : CalculationBasis).GetDescription();
            }
            else
            {
                // When bases differ, payslips are grouped by basis and each row is keyed by the
                // earliest period number in its group. For example, periods 5 and 6 on Cumulative
                // and period 7 on WeekOne give 'Calculation basis (X5)' and 'Calculation basis
                // (X7)', where X is Period.Type.ShortName. A basis that returns after a change
                // shares the row of its first use.
                var firstPeriods = from e in allPayslips
                        group e by e.CalculationBasis into f
                        select new { CalculationBasis = f.Key, PeriodNumber = f.Min(g => g.Period.Number) };

                foreach (var firstPeriod in firstPeriods)
                {
                    // Every row is labelled with this payslip's Period.Type.ShortName, whatever
                    // payslip the period number comes from.
                    employeeDetails[string.Format("Calculation basis ({0}{1})", Period.Type.ShortName, firstPeriod.PeriodNumber)] = firstPeriod.CalculationBasis.GetDescription();
                }
            }
            // Emergency-basis payslips are excluded from the tax credit, cut-off and USC rows, so
            // when every listed payslip is Emergency none of those rows is written. The TrueForAll
            // tests still compare against this payslip's own values.
            var validPayslips = allPayslips.Where(e => e.CalculationBasis != CalculationBasis.Emergency).ToList();
            if (validPayslips.Any())
            {
                // Single-value rows carry a '€' prefix and N02 formatting; 123.4 becomes '€123.40'
                // in a culture that uses a decimal point. The grouped per-period rows carry no
                // prefix.
                if (validPayslips.TrueForAll(e => e.PeriodPayeCredit == PeriodPayeCredit))
                {
                    employeeDetails["Tax credit"] = "€" + PeriodPayeCredit.ToString("N02");
                }
                else
                {
                    // Uses the same grouping as the calculation basis: one row per distinct
                    // credit, labelled with the first period number in which it appears.
                    var firstPeriods = from e in validPayslips
                            group e by e.PeriodPayeCredit into f
                            select new { PeriodPayeCredit = f.Key, PeriodNumber = f.Min(g => g.Period.Number) };

                    foreach (var firstPeriod in firstPeriods)
                    {
                        employeeDetails[string.Format("Tax credit ({0}{1})", Period.Type.ShortName, firstPeriod.PeriodNumber)] = firstPeriod.PeriodPayeCredit.ToString("N02");
                    }
                }
                if (validPayslips.TrueForAll(e => e.PeriodPayeCutOffPoint == PeriodPayeCutOffPoint))
                {
                    employeeDetails["Tax cut-off point"] = "€" + PeriodPayeCutOffPoint.ToString("N02");
                }
                else
                {
                    // The grouped cut-off rows use the shorter label 'Tax c/o point', while the
                    // single row reads 'Tax cut-off point'.
                    var firstPeriods = from e in validPayslips
                            group e by e.PeriodPayeCutOffPoint into f
                            select new { PeriodPayeCutOffPoint = f.Key, PeriodNumber = f.Min(g => g.Period.Number) };

                    foreach (var firstPeriod in firstPeriods)
                    {
                        employeeDetails[string.Format("Tax c/o point ({0}{1})", Period.Type.ShortName, firstPeriod.PeriodNumber)] = firstPeriod.PeriodPayeCutOffPoint.ToString("N02");
                    }
                }
                if (validPayslips.TrueForAll(e => e.PeriodUscCutOffPoint1 == PeriodUscCutOffPoint1))
                {
                    // Formatting 0.500M with '#,0.##' drops trailing zeros, giving '0.5' in a
                    // decimal-point culture, so the label reads 'USC 0.5% cut-off point'. The
                    // 2.00M and 3.00M rates below give '2' and '3'.
                    employeeDetails[string.Format("USC {0}% cut-off point", 0.500M.ToString("#,0.##"))] = "€" + PeriodUscCutOffPoint1.ToString("N02");
                }
                else
                {
                    var firstPeriods = from e in validPayslips
                            group e by e.PeriodUscCutOffPoint1 into f
                            select new { PeriodUscCutOffPoint = f.Key, PeriodNumber = f.Min(g => g.Period.Number) };

                    foreach (var firstPeriod in firstPeriods)
                    {
                        employeeDetails[string.Format("USC {0}% cut-off point ({1}{2})", 0.500M.ToString("#,0.##"), Period.Type.ShortName, firstPeriod.PeriodNumber)] = firstPeriod.PeriodUscCutOffPoint.ToString("N02");
                    }
                }
                // Cut-off points 2 and 3 are nullable. A single row needs this payslip to have a
                // value that every valid payslip matches; otherwise the grouped branch runs. That
                // branch skips the null group, so payslips without the band add no row, and
                // nothing is written when all values are null.
                if (PeriodUscCutOffPoint2.HasValue && validPayslips.TrueForAll(e => e.PeriodUscCutOffPoint2 == PeriodUscCutOffPoint2))
                {
                    employeeDetails[string.Format("USC {0}% cut-off point", 2.00M.ToString("#,0.##"))] = "€" + PeriodUscCutOffPoint2.Value.ToString("N02");
                }
                else
                {
                    var firstPeriods = from e in validPayslips
                            group e by e.PeriodUscCutOffPoint2 into f
                            select new { PeriodUscCutOffPoint = f.Key, PeriodNumber = f.Min(g => g.Period.Number) };

                    foreach (var firstPeriod in firstPeriods.Where(e => e.PeriodUscCutOffPoint.HasValue))
                    {
                        employeeDetails[string.Format("USC {0}% cut-off point ({1}{2})", 2.00M.ToString("#,0.##"), Period.Type.ShortName, firstPeriod.PeriodNumber)] = firstPeriod.PeriodUscCutOffPoint.Value.ToString("N02");
                    }
                }
                if (PeriodUscCutOffPoint3.HasValue && validPayslips.TrueForAll(e => e.PeriodUscCutOffPoint3 == PeriodUscCutOffPoint3))
                {
                    employeeDetails[string.Format("USC {0}% cut-off point", 3.00M.ToString("#,0.##"))] = "€" + PeriodUscCutOffPoint3.Value.ToString("N02");
                }
                else
                {
                    var firstPeriods = from e in validPayslips
                            group e by e.PeriodUscCutOffPoint3 into f
                            select new { PeriodUscCutOffPoint = f.Key, PeriodNumber = f.Min(g => g.Period.Number) };

                    foreach (var firstPeriod in firstPeriods.Where(e => e.PeriodUscCutOffPoint.HasValue))
                    {
                        employeeDetails[string.Format("USC {0}% cut-off point ({1}{2})", 3.00M.ToString("#,0.##"), Period.Type.ShortName, firstPeriod.PeriodNumber)] = firstPeriod.PeriodUscCutOffPoint.Value.ToString("N02");
                    }
                }
            }
            // PRSI class is compared across all listed payslips, Emergency ones included. The
            // per-period label uses the full type name and a space, for example 'PRSI class (Week
            // 5)'.
            if (allPayslips.TrueForAll(e => e.EmployeePrsiSubclassDisplayName == EmployeePrsiSubclassDisplayName))
            {
                employeeDetails.AddUnique("PRSI class", EmployeePrsiSubclassDisplayName);
            }
            else
            {
                var firstPeriods = from e in allPayslips
                        group e by e.EmployeePrsiSubclassDisplayName into f
                        select new { EmployeePrsiSubclassDisplayName = f.Key, PeriodNumber = f.Min(g => g.Period.Number) };

                foreach (var firstPeriod in firstPeriods)
                {
                    employeeDetails[string.Format("PRSI class ({0} {1})", Period.Type.Name, firstPeriod.PeriodNumber)] = firstPeriod.EmployeePrsiSubclassDisplayName;
                }
            }
            if (Context.Employer.PayslipIsEmployeeStartDateIncluded)
            {
                if (Employee.StartDate != null)
                {
                    // Start date is shown whenever it is set. Unlike the leave date, it is not
                    // compared with any period.
                    employeeDetails["Start date"] = Employee.StartDate.Value.ToString("d MMM yyyy");
                }
            }
            if (Context.Employer.PayslipIsEmployeeLeaveDateIncluded)
            {
                if (Employee.LeaveDate != null)
                {
                    // The leave date is printed only when it falls on or before the end of
                    // calcPayslip's period, so a later leave date stays hidden.
                    if (Employee.LeaveDate.Value <= calcPayslip.Period.EndDate)
                    {
                        employeeDetails["Leave date"] = Employee.LeaveDate.Value.ToString("d MMM yyyy");
                    }
                }
            }
            // Annual leave rows need a closed payslip and the employer setting. The stored flag is
            // false for any open payslip.
            if ((bool)(input["IsAnnualLeaveTakenIncluded"] = !IsOpen && Context.Employer.PayslipIsAnnualLeaveTakenIncluded))
            {
                // Hours are shown for the eight-percent-of-hours-worked-by-hour method and days
                // for every other method. The count uses '#,0.##' and is pluralised unless it is
                // exactly 1: 1 gives '1 hour' and 7.5 gives '7.5 hours'.
                if (Employee.AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.EightPercentOfHoursWorkedByHour)
                {
                    employeeDetails["Annual leave taken"] = calcPayslip.NumberOfHoursAnnualLeaveTaken.ToString("#,0.##") + " hour" + (calcPayslip.NumberOfHoursAnnualLeaveTaken == 1 ? null : "s");
                }
                else
                {
                    employeeDetails["Annual leave taken"] = calcPayslip.NumberOfDaysAnnualLeaveTaken.ToString("#,0.##") + " day" + (calcPayslip.NumberOfDaysAnnualLeaveTaken == 1 ? null : "s");
                }
            }
            // Remaining leave, and booked leave below, follow the same closed-payslip and
            // hours-or-days rules, reading calcPayslip's matching fields.
            if ((bool)(input["IsAnnualLeaveRemainingIncluded"] = !IsOpen && Context.Employer.PayslipIsAnnualLeaveRemainingIncluded))
            {
                if (Employee.AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.EightPercentOfHoursWorkedByHour)
                {
                    employeeDetails["Annual leave remaining"] = calcPayslip.NumberOfHoursAnnualLeaveRemaining.ToString("#,0.##") + " hour" + (calcPayslip.NumberOfHoursAnnualLeaveRemaining == 1 ? null : "s");
                }
                else
                {
                    employeeDetails["Annual leave remaining"] = calcPayslip.NumberOfDaysAnnualLeaveRemaining.ToString("#,0.##") + " day" + (calcPayslip.NumberOfDaysAnnualLeaveRemaining == 1 ? null : "s");
                }
            }
            if ((bool)(input["IsAnnualLeaveBookedIncluded"] = !IsOpen && Context.Employer.PayslipIsAnnualLeaveBookedIncluded))
            {
                if (Employee.AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.EightPercentOfHoursWorkedByHour)
                {
                    employeeDetails["Annual leave booked"] = calcPayslip.NumberOfHoursAnnualLeaveBooked.ToString("#,0.##") + " hour" + (calcPayslip.NumberOfHoursAnnualLeaveBooked == 1 ? null : "s");
                }
                else
                {
                    employeeDetails["Annual leave booked"] = calcPayslip.NumberOfDaysAnnualLeaveBooked.ToString("#,0.##") + " day" + (calcPayslip.NumberOfDaysAnnualLeaveBooked == 1 ? null : "s");
                }
            }
            input["Payments"] = new Dictionary<string, object>();
            var payments = (Dictionary<string, object>) input["Payments"];

            // Period payments from every listed payslip are kept when visible on the payslip. When
            // the employer ignores zero amounts, they must also be non-zero.
            foreach (var payment in allPayslips.SelectMany(e => e.PeriodPayments).Where(e => e.IsVisibleOnPayslip && (!Context.Employer.PayslipIsIgnoringZeroAmounts || e.Amount != 0)))
            {
                // The payment's own template takes precedence over the employer default. If both
                // are null, substitution is skipped and the generic label is used.
                var description = payment.DescriptionOnPayslip ?? Context.Employer.PeriodPaymentDescriptionOnPayslip;
                if (description != null)
                {
                    // [period-type] and [period-number] are always filled from this payslip's
                    // Period, including for lines that come from pre-paid payslips.
                    description = description.Replace("[period-type]", Period.Type.Name);
                    description = description.Replace("[period-number]", Period.Number.ToString());
                    // Removing '()' clears brackets left empty by blank placeholders; trimming and
                    // replacing double spaces then tidy the gaps. For example, '[period-type]
                    // [period-number] pay ()' with Week 12 becomes 'Week 12 pay'.
                    description = description.Replace("()", "").Trim().Replace("  ", " ");
                }
                // A blank result falls back to the type name plus 'ly pay', such as 'Weekly pay'.
                // Period payments use their Order as key and pass true last; daily, hourly and
                // piece payments pass false.
                paymentDictionary.Add(payment.Order, !string.IsNullOrWhiteSpace(description) ? description : Period.Type.Name + @"ly pay", payment.Amount, true);
            }
            foreach (var payment in allPayslips.SelectMany(e => e.DailyPayments).Where(e => e.IsVisibleOnPayslip && (!Context.Employer.PayslipIsIgnoringZeroAmounts || e.Amount != 0)))
            {
                var description = payment.DescriptionOnPayslip ?? Context.Employer.DailyPaymentDescriptionOnPayslip;
                if (description != null)
                {
                    description = description.Replace("[period-type]", Period.Type.Name);
                    description = description.Replace("[period-number]", Period.Number.ToString());
                    // [number-of-days] shows up to five decimals without trailing zeros and is
                    // plural unless exactly 1, so 2.5 gives '2.5 days'. [rate] shows at least two
                    // decimals: 12.5 gives '€12.50', and 12.3456 stays '€12.3456'.
                    description = description.Replace("[number-of-days]", string.Format("{0:#0.#####} day{1}", payment.Days, payment.Days == 1 ? string.Empty : "s"));
                    description = description.Replace("[rate]", string.Format("{0}{1:#0.00##}", "€", payment.Rate));
                    // [name] uses the payment's Description when it is non-blank. Otherwise, with
                    // more than one department association and one weighted 0.9999 or more, it
                    // uses the first such department's name. Failing both it is empty, which the
                    // '()' removal can tidy.
                    description = description.Replace("[name]", string.IsNullOrWhiteSpace(payment.Description) ? payment.DepartmentAssociations.Count > 1 && payment.DepartmentAssociations.Any(f => f.Weighting >= 0.9999M) ? payment.DepartmentAssociations.First(f => f.Weighting >= 0.9999M).Department.Name : string.Empty : payment.Description);
                    description = description.Replace("()", "").Trim().Replace("  ", " ");
                }
                // The key combines period and order: period 6, order 3 gives 6003. While Order
                // stays below 1000, keys rise with the period first and the Order second.
                paymentDictionary.Add((payment.Payslip.Period.Number * 1000) + payment.Order, !string.IsNullOrWhiteSpace(description) ? description : @"Daily pay", payment.Amount, false);
            }
            // Hourly pay follows the daily rules, with [number-of-hours] in place of days and
            // 'Hourly pay' as the fallback.
            foreach (var payment in allPayslips.SelectMany(e => e.HourlyPayments).Where(e => e.IsVisibleOnPayslip && (!Context.Employer.PayslipIsIgnoringZeroAmounts || e.Amount != 0)))
            {
                var description = payment.DescriptionOnPayslip ?? Context.Employer.HourlyPaymentDescriptionOnPayslip;
                if (description != null)
                {
                    description = description.Replace("[period-type]", Period.Type.Name);
                    description = description.Replace("[period-number]", Period.Number.ToString());
                    description = description.Replace("[number-of-hours]", string.Format("{0:#0.#####} hour{1}", payment.Hours, payment.Hours == 1 ? string.Empty : "s"));
                    description = description.Replace("[rate]", string.Format("{0}{1:#0.00##}", "€", payment.Rate));
                    description = description.Replace("[name]", string.IsNullOrWhiteSpace(payment.Description) ? payment.DepartmentAssociations.Count > 1 && payment.DepartmentAssociations.Any(f => f.Weighting >= 0.9999M) ?  payment.DepartmentAssociations.First(f => f.Weighting >= 0.9999M).Department.Name : string.Empty : payment.Description);
                    description = description.Replace("()", "").Trim().Replace("  ", " ");
                }
                paymentDictionary.Add((payment.Payslip.Period.Number * 1000) + payment.Order, !string.IsNullOrWhiteSpace(description) ? description : @"Hourly pay", payment.Amount, false);
            }
            foreach (var payment in allPayslips.SelectMany(e => e.PiecePayments).Where(e => e.IsVisibleOnPayslip && (!Context.Employer.PayslipIsIgnoringZeroAmounts || e.Amount != 0)))
            {
                var description = payment.DescriptionOnPayslip ?? Context.Employer.PiecePaymentDescriptionOnPayslip;
                if (description != null)
                {
                    description = description.Replace("[period-type]", Period.Type.Name);
                    description = description.Replace("[period-number]", Period.Number.ToString());
                    // Piece payments have no [name] placeholder. [number-of-units] pairs the count
                    // with the name PieceRate.GetName returns for that count.
                    description = description.Replace("[number-of-units]", string.Format("{0:#0.#####} {1}", payment.Units, payment.PieceRate.GetName(payment.Units)));
                    description = description.Replace("[rate]", string.Format("{0}{1:#0.00##}", "€", payment.Rate));
                    description = description.Replace("()", "").Trim().Replace("  ", " ");
                }
                paymentDictionary.Add((payment.Payslip.Period.Number * 1000) + payment.Order, !string.IsNullOrWhiteSpace(description) ? description : @"Piece pay", payment.Amount, false);
            }
            // Pay lines go to Payments here, before any notional pay or benefit line is added.
            paymentDictionary.ExpungeTo(payments);
            // When the summed notional pay adjustment is non-zero, one 'Benefit in kind' row with
            // the total notional pay goes straight into Payments. Otherwise, each benefit with
            // non-zero notional pay becomes its own 'TypeName (Description)' line.
            if (Context.Employer.PayslipIsNotionalPayIncluded)
            {
                var notionalPayAdjustment = allPayslips.Sum(e => e.NotionalPayAdjustment);
                if (notionalPayAdjustment != 0)
                {
                    var notionalPayValue = allPayslips.Sum(e => e.NotionalPay);
                    if (notionalPayValue != 0)
                    {
                        payments.AddUnique("Benefit in kind", notionalPayValue);
                    }
                }
                else
                {
                    var benefits = allPayslips.SelectMany(e => e.Benefits).Where(e => e.NotionalPay != 0);
                    foreach (var benefit in benefits)
                    {
                        paymentDictionary.Add(benefit.Order, benefit.TypeName + " (" + benefit.Description + ")", benefit.NotionalPay, true);
                    }
                    paymentDictionary.ExpungeTo(payments);
                }
            }
            paymentDictionary.ExpungeTo(payments);
            // Statutory sick pay, like the remote working and travel lines below, is read from
            // this payslip alone rather than summed over allPayslips. It uses order key -1.
            if (Ssp != 0)
            {
                paymentDictionary.Add(-1, "Statutory sick pay", Ssp, true);
            }
            // A leave payment can yield two lines under the same order key, one for the benefit
            // amount and one for the top-up amount. Each is added only when non-zero.
            foreach (var leavePayment in allPayslips.SelectMany(e => e.MaternityLeavePayments.Where(f => f.BenefitAmount != 0)))
            {
                paymentDictionary.Add(leavePayment.Order, "Maternity benefit", leavePayment.BenefitAmount, true);
            }
            foreach (var leavePayment in allPayslips.SelectMany(e => e.MaternityLeavePayments.Where(f => f.TopUpAmount != 0)))
            {
                paymentDictionary.Add(leavePayment.Order, "Maternity pay", leavePayment.TopUpAmount, true);
            }
            foreach (var leavePayment in allPayslips.SelectMany(e => e.PaternityLeavePayments.Where(f => f.BenefitAmount != 0)))
            {
                paymentDictionary.Add(leavePayment.Order, "Paternity benefit", leavePayment.BenefitAmount, true);
            }
            foreach (var leavePayment in allPayslips.SelectMany(e => e.PaternityLeavePayments.Where(f => f.TopUpAmount != 0)))
            {
                paymentDictionary.Add(leavePayment.Order, "Paternity pay", leavePayment.TopUpAmount, true);
            }
            foreach (var leavePayment in allPayslips.SelectMany(e => e.AdoptionLeavePayments.Where(f => f.BenefitAmount != 0)))
            {
                paymentDictionary.Add(leavePayment.Order, "Adoption benefit", leavePayment.BenefitAmount, true);
            }
            foreach (var leavePayment in allPayslips.SelectMany(e => e.AdoptionLeavePayments.Where(f => f.TopUpAmount != 0)))
            {
                paymentDictionary.Add(leavePayment.Order, "Adoption pay", leavePayment.TopUpAmount, true);
            }
            foreach (var leavePayment in allPayslips.SelectMany(e => e.ParentsLeavePayments.Where(f => f.BenefitAmount != 0)))
            {
                paymentDictionary.Add(leavePayment.Order, "Parent’s benefit", leavePayment.BenefitAmount, true);
            }
            foreach (var leavePayment in allPayslips.SelectMany(e => e.ParentsLeavePayments.Where(f => f.TopUpAmount != 0)))
            {
                paymentDictionary.Add(leavePayment.Order, "Parent’s pay", leavePayment.TopUpAmount, true);
            }
            paymentDictionary.ExpungeTo(payments);

            // Withdrawals are listed as payments, with employee and employer withdrawals added
            // together: 50 and 25 give one line of 75 named after the scheme. Employee
            // contributions to the same schemes appear later as deductions.
            foreach (var transaction in allPayslips.SelectMany(e => e.SavingsSchemeTransactions).Where(f => f.EmployeeWithdrawl != 0 || f.EmployerWithdrawl != 0))
            {
                paymentDictionary.Add(transaction.Order, transaction.SavingsScheme.Name, transaction.EmployeeWithdrawl + transaction.EmployerWithdrawl, true);
            }
            // Additions support [description], filled from the addition's Description, and fall
            // back to 'Addition'.
            foreach (var addition in allPayslips.SelectMany(e => e.Additions).Where(e => e.IsVisibleOnPayslip && (!Context.Employer.PayslipIsIgnoringZeroAmounts || e.Amount != 0)))
            {
                var description = addition.DescriptionOnPayslip ?? Context.Employer.AdditionDescriptionOnPayslip;
                if (description != null)
                {
                    description = description.Replace("[period-type]", Period.Type.Name);
                    description = description.Replace("[period-number]", Period.Number.ToString());
                    description = description.Replace("[description]", addition.Description);
                    description = description.Replace("()", "").Trim().Replace("  ", " ");
                }
                paymentDictionary.Add(addition.Order, !string.IsNullOrWhiteSpace(description) ? description : @"Addition", addition.Amount, true);
            }
            var remoteWorkingAllowance = TotalRemoteWorkingAllowance;
            if (remoteWorkingAllowance != 0)
            {
                paymentDictionary.Add(-1, "Remote Working allowance", remoteWorkingAllowance, true);
            }
            // Only expense benefits marked as reimbursements count, and their values are summed
            // into a single line.
            var expensesReimbursement = TravelAndSubsistenceExpenseBenefits.Where(e => e.TravelAndSubsistenceExpense.IsReimbursement).Sum(e => e.TravelAndSubsistenceExpense.Value);
            if (expensesReimbursement != 0)
            {
                paymentDictionary.Add(-1, "Travel & subsistence", expensesReimbursement, true);
            }
            // This is the last ExpungeTo into Payments. Pension, CWPS, NECI, savings and other
            // deduction lines are added after it and go next to Deductions.
            paymentDictionary.ExpungeTo(payments);
            // Sums only values stored as decimal. Any value of another type in Payments is skipped
            // rather than causing a failure.
            input["SumOfPaymentAmounts"] = payments.Values.OfType<decimal>().Sum();

            input["Deductions"] = new Dictionary<string, object>();
            var deductions = (Dictionary<string, object>) input["Deductions"];

            // Tax, USC and PRSI rows are always present, even when zero. ASC, LPT and My Future
            // Fund appear only when some listed payslip uses them.
            deductions["Tax"] = allPayslips.Sum(e => e.Paye);
            deductions["USC"] = allPayslips.Sum(e => e.Usc);
            deductions["PRSI"] = allPayslips.Sum(e => e.EmployeePrsi);
            // ASC is shown when any payslip's calculation method is not NotApplicable, even if the
            // summed amount is zero.
            if (allPayslips.Any(e => e.AscCalculationMethod != AscCalculationMethod.NotApplicable))
            {
                deductions["ASC"] = allPayslips.Sum(e => e.Asc);
            }
            if (allPayslips.Any(e => e.Lpt > 0))
            {
                deductions.AddUnique("LPT", allPayslips.Sum(e => e.Lpt));
            }
            if (allPayslips.Any(e => e.AeEmployeeContribution > 0))
            {
                deductions.AddUnique("My Future Fund", allPayslips.Sum(e => e.AeEmployeeContribution));
            }
            foreach (var pensionDeduction in allPayslips.SelectMany(e => e.PensionSchemeDeductions))
            {
                // The zero test uses TotalEmployeeContributionAmount, while the lines show the
                // contribution and AVC parts separately under the same order key. The AVC line is
                // added only when non-zero.
                if (!Context.Employer.PayslipIsIgnoringZeroAmounts || pensionDeduction.TotalEmployeeContributionAmount != 0)
                {
                    paymentDictionary.Add(pensionDeduction.Order, pensionDeduction.PensionScheme.Name, pensionDeduction.EmployeeContributionAmount, true);
                    if (pensionDeduction.EmployeeAdditionalVoluntaryContributionAmount != 0)
                    {
                        paymentDictionary.Add(pensionDeduction.Order, pensionDeduction.PensionScheme.Name + " (AVC)", pensionDeduction.EmployeeAdditionalVoluntaryContributionAmount, true);
                    }
                }
            }
            // CWPS and NECI lines are added for every deduction record, with no zero or visibility
            // filter.
            foreach (var cwpsDeduction in allPayslips.SelectMany(e => e.CwpsDeductions))
            {
                paymentDictionary.Add(cwpsDeduction.Order, "CWPS", cwpsDeduction.EmployeeAmount, true);
            }
            foreach (var neciDeduction in allPayslips.SelectMany(e => e.NeciDeductions))
            {
                paymentDictionary.Add(neciDeduction.Order, "NECI", neciDeduction.EmployeeAmount, true);
            }
            // Only non-zero employee contributions are listed, labelled with the scheme name, as
            // withdrawals are on the payment side.
            foreach (var transaction in allPayslips.SelectMany(e => e.SavingsSchemeTransactions.Where(f => f.EmployeeContributionAmount != 0)))
            {
                paymentDictionary.Add(transaction.Order, transaction.SavingsScheme.Name, transaction.EmployeeContributionAmount, true);
            }
            // Deductions use the same template steps as additions, with the employer's deduction
            // default and 'Deduction' as fallback.
            foreach (var deduction in allPayslips.SelectMany(e => e.Deductions).Where(e => e.IsVisibleOnPayslip && (!Context.Employer.PayslipIsIgnoringZeroAmounts || e.Amount != 0)))
            {
                var description = deduction.DescriptionOnPayslip ?? Context.Employer.DeductionDescriptionOnPayslip;
                if (description != null)
                {
                    description = description.Replace("[period-type]", Period.Type.Name);
                    description = description.Replace("[period-number]", Period.Number.ToString());
                    description = description.Replace("[description]", deduction.Description);
                    description = description.Replace("()", "").Trim().Replace("  ", " ");
                }
                paymentDictionary.Add(deduction.Order, !string.IsNullOrWhiteSpace(description) ? description : @"Deduction", deduction.Amount, true);
            }
            paymentDictionary.ExpungeTo(deductions);
            // Like SumOfPaymentAmounts, this counts only decimal values.
            input["SumOfDeductionAmounts"] = deductions.Values.OfType<decimal>().Sum();
            
            // This-period totals are stored as raw decimals summed over all listed payslips. The
            // previous-employment figures are the exception: they come from this payslip alone.
            input["ThisPeriodTotals"] = new Dictionary<string, object>();
            var thisPeriodTotals = (Dictionary<string, object>)input["ThisPeriodTotals"];
            // Taxable and USC-able gross pay are always written, even when zero.
            thisPeriodTotals["Taxable gross pay"] = allPayslips.Sum(e => e.PayeablePay);
            thisPeriodTotals["USC-able gross pay"] = allPayslips.Sum(e => e.UscablePay);
            if (Context.Employer.PayslipIsEmployerPrsiIncluded)
            {
                // Employer PRSI and employer pension need both the setting and a non-zero total.
                // The My Future Fund, CWPS and NECI employer rows depend only on the amounts.
                var employerPrsi = allPayslips.Sum(e => e.EmployerPrsi);
                if (employerPrsi != 0)
                {
                    thisPeriodTotals["Employer PRSI"] = employerPrsi;
                }
            }
            if (allPayslips.Any(e => e.AeEmployerContribution > 0))
            {
                thisPeriodTotals.AddUnique("Employer My Future Fund", allPayslips.Sum(e => e.AeEmployerContribution));
            }
            if (Context.Employer.PayslipIsEmployerPensionIncluded)
            {
                var employerPension = allPayslips.Sum(e => e.EmployerPension);
                if (employerPension != 0)
                {
                    thisPeriodTotals["Employer pension"] = employerPension;
                }
            }
            if (allPayslips.Any(e => e.EmployerCwps != 0))
            {
                thisPeriodTotals["Employer CWPS"] = allPayslips.Sum(e => e.EmployerCwps);
            }
            if (allPayslips.Any(e => e.EmployerNeci != 0))
            {
                thisPeriodTotals["Employer NECI"] = allPayslips.Sum(e => e.EmployerNeci);
            }
            if (Context.Employer.PayslipIsNetPayIncluded)
            {
                thisPeriodTotals["Net pay"] = allPayslips.Sum(e => e.NetPay);
            }
            if (PreviousEmploymentPaye != 0)
            {
                thisPeriodTotals["Tax in previous employment"] = PreviousEmploymentPaye;
            }
            if (PreviousEmploymentUsc != 0)
            {
                thisPeriodTotals["USC in previous employment"] = PreviousEmploymentUsc;
            }
            if (PreviousEmploymentAsc != 0)
            {
                thisPeriodTotals["ASC in previous employment"] = PreviousEmploymentAsc;
            }
            
            // Year-to-date figures are preformatted '€' strings from the cumulative fields of the
            // last listed payslip, the same element as calcPayslip.
            input["YearToDateTotals"] = new Dictionary<string, object>();
            var yearToDateTotals = (Dictionary<string, object>)input["YearToDateTotals"];
            yearToDateTotals["Taxable gross pay"] = "€" + allPayslips.Last().CumulativePayeablePay.ToString("N02");
            yearToDateTotals["Tax"] = "€" + allPayslips.Last().CumulativePaye.ToString("N02");
            yearToDateTotals["USC-able gross pay"] = "€" + allPayslips.Last().CumulativeUscablePay.ToString("N02");
            yearToDateTotals["USC"] = "€" + allPayslips.Last().CumulativeUsc.ToString("N02");
            yearToDateTotals["PRSI"] = "€" + allPayslips.Last().CumulativeEmployeePrsi.ToString("N02");
            if (Context.Employer.PayslipIsEmployerYtdPrsiIncluded)
            {
                yearToDateTotals["Employer PRSI"] = "€" + allPayslips.Last().CumulativeEmployerPrsi.ToString("N02");
            }
            // Insurable weeks keeps its numeric value rather than becoming a '€' string.
            yearToDateTotals["Insurable weeks"] = allPayslips.Last().CumulativeInsurableWeeks;
            var ytdAsc = allPayslips.Last().CumulativeAsc;
            if (ytdAsc != 0)
            {
                yearToDateTotals["ASC"] = "€" + ytdAsc.ToString("N02");
            }
            if (allPayslips.Last().CumulativeLpt != 0)
            {
                yearToDateTotals["LPT"] = "€" + allPayslips.Last().CumulativeLpt.ToString("N02");
            }
            // The My Future Fund rows appear when any payslip is actively enrolled or the combined
            // cumulative amount is positive, so an enrolled employee sees both rows even at zero.
            if (allPayslips.Any(e => e.AeEnrolmentStatus == AeEnrolmentStatus.Active) || allPayslips.Last().CumulativeAeEmployeeContribution + allPayslips.Last().CumulativeAeEmployerContribution > 0)
            {
                yearToDateTotals["Employee My Future Fund"] = "€" + allPayslips.Last().CumulativeAeEmployeeContribution.ToString("N02");
                yearToDateTotals["Employer My Future Fund"] = "€" + allPayslips.Last().CumulativeAeEmployerContribution.ToString("N02");
            }
            // The employee pension figure adds the cumulative AVC total to the ordinary
            // contributions. The row appears when any listed payslip has a pension deduction or
            // the sum is positive.
            if (allPayslips.Any(e => e.PensionSchemeDeductions.Any()) || ((allPayslips.Last().CumulativeEmployeePension + allPayslips.Last().CumulativeEmployeeAdditionalVoluntaryPension) > 0))
            {
                yearToDateTotals["Employee pension"] = "€" + (allPayslips.Last().CumulativeEmployeePension + allPayslips.Last().CumulativeEmployeeAdditionalVoluntaryPension).ToString("N02");
            }
            if (Context.Employer.PayslipIsEmployerYtdPensionIncluded)
            {
                // Employer pension needs the setting, plus either a pension deduction on some
                // listed payslip or a positive cumulative amount.
                if (allPayslips.Any(e => e.PensionSchemeDeductions.Any()) || (allPayslips.Last().CumulativeEmployerPension > 0))
                {
                    yearToDateTotals["Employer pension"] = "€" + allPayslips.Last().CumulativeEmployerPension.ToString("N02");
                }
            }
            // Employee and employer rows share the test for any deduction record but each checks
            // its own cumulative amount. Without records, either row can therefore appear alone.
            if (allPayslips.Any(e => e.CwpsDeductions.Any()) || allPayslips.Last().CumulativeEmployeeCwps > 0)
            {
                yearToDateTotals["CWPS"] = "€" + allPayslips.Last().CumulativeEmployeeCwps.ToString("N02");
            }
            if (allPayslips.Any(e => e.CwpsDeductions.Any()) || allPayslips.Last().CumulativeEmployerCwps > 0)
            {
                yearToDateTotals["Employer CWPS"] = "€" + allPayslips.Last().CumulativeEmployerCwps.ToString("N02");
            }
            if (allPayslips.Any(e => e.NeciDeductions.Any()) || allPayslips.Last().CumulativeEmployeeNeci > 0)
            {
                yearToDateTotals["NECI"] = "€" + allPayslips.Last().CumulativeEmployeeNeci.ToString("N02");
            }
            if (allPayslips.Any(e => e.NeciDeductions.Any()) || allPayslips.Last().CumulativeEmployerNeci > 0)
            {
                yearToDateTotals["Employer NECI"] = "€" + allPayslips.Last().CumulativeEmployerNeci.ToString("N02");
            }

            // Add what the employee should be paid (this payslip)
            input["Pay"] = allPayslips.Sum(e => e.Pay);
            // Payment method and pay date, like annual leave, are withheld from open payslips.
            // Their flags use the same assign-and-test form.
            if ((bool)(input["IsPaymentMethodIncluded"] = (!IsOpen && Context.Employer.PayslipIsPaymentMethodIncluded)))
            {
                input["PaymentMethod"] = Employee.PaymentMethod.GetDescription();
            }
            if ((bool)(input["IsPayDateIncluded"] = (!IsOpen && Context.Employer.PayslipIsPayDateIncluded)))
            {
                // PayDate is the stored value, not the estimated date used for the tax week and
                // month fallback.
                input["PayDate"] = PayDate;
            }
            // Notes from every listed payslip are joined with newlines after hidden ones are
            // dropped. Duplicate texts are collapsed to their first occurrence.
            if ((bool)(input["IsNotesIncluded"] = Context.Employer.PayslipIsNotesIncluded))
            {
                input["Notes"] = string.Join(Environment.NewLine, allPayslips.SelectMany(e => e.Notes).Where(e => !e.IsHidden).Select(e => e.Content).Distinct());
            }
            return input;
        }
    }
}
