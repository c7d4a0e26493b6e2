/*
 * Turns one flat import row into a set of hourly payments. The row carries up to five numbered
 * payment groups, each with a rate, description, code, department, hours at seven multipliers and
 * optional deduction flags. It also carries ImportValues, a dictionary of the imported columns.
 * AddEquivalentHourlyPayments first makes one payment per non-zero GUID-keyed column, which
 * GetHourlyPaymentImportProperties offers for each employer-wide hourly rate. It then makes one
 * payment per non-null hours field in each group and appends them all to the caller's list.
 * GetImportProperties and GetHourlyPaymentImportProperties build the column definitions that name
 * those properties and keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data.Entity;
using Belvovan.Utilities.Importing;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// ImportLineNumber and ImportValues must be set before AddEquivalentHourlyPayments runs, since
    /// it reads both.
    /// </summary>
    public class ImportableHourlyPayment : IPostProcessImport
    {
        /// <summary>
        /// Properties ending in 1 to 5 form five identical payment groups, and each group is passed
        /// whole to ImportHourlyPayments. A null hours value creates no payment, and a null flag
        /// leaves the payment's own setting.
        /// </summary>
        public decimal? Rate1 { get; set; }
        public string Description1 { get; set; }
        public string Code1 { get; set; }
        public decimal? StandardHours1 { get; set; }
        public decimal? TimeAndAHalfHours1 { get; set; }
        public decimal? TimeAndAThirdHours1 { get; set; }
        public decimal? TimeAndAQuarterHours1 { get; set; }
        public decimal? DoubleHours1 { get; set; }
        public decimal? TripleHours1 { get; set; }
        public decimal? QuadrupleHours1 { get; set; }
        public string Department1 { get; set; }
        public bool? IsPayeDeducted1 { get; set; }
        public bool? IsEmployeePrsiDeducted1 { get; set; }
        public bool? IsEmployerPrsiDeducted1 { get; set; }
        public bool? IsUscDeducted1 { get; set; }
        public bool? IsAscDeducted1 { get; set; }
        public bool? IsPensionDeducted1 { get; set; }
        public bool? IsAccrueAnnualLeave1 { get; set; }
        public decimal? Rate2 { get; set; }
        public string Description2 { get; set; }
        public string Code2 { get; set; }
        public decimal? StandardHours2 { get; set; }
        public decimal? TimeAndAHalfHours2 { get; set; }
        public decimal? TimeAndAThirdHours2 { get; set; }
        public decimal? TimeAndAQuarterHours2 { get; set; }
        public decimal? DoubleHours2 { get; set; }
        public decimal? TripleHours2 { get; set; }
        public decimal? QuadrupleHours2 { get; set; }
        public string Department2 { get; set; }
        public bool? IsPayeDeducted2 { get; set; }
        public bool? IsEmployeePrsiDeducted2 { get; set; }
        public bool? IsEmployerPrsiDeducted2 { get; set; }
        public bool? IsUscDeducted2 { get; set; }
        public bool? IsAscDeducted2 { get; set; }
        public bool? IsPensionDeducted2 { get; set; }
        public bool? IsAccrueAnnualLeave2 { get; set; }
        public decimal? Rate3 { get; set; }
        public string Description3 { get; set; }
        public string Code3 { get; set; }
        public decimal? StandardHours3 { get; set; }
        public decimal? TimeAndAHalfHours3 { get; set; }
        public decimal? TimeAndAThirdHours3 { get; set; }
        public decimal? TimeAndAQuarterHours3 { get; set; }
        public decimal? DoubleHours3 { get; set; }
        public decimal? TripleHours3 { get; set; }
        public decimal? QuadrupleHours3 { get; set; }
        public string Department3 { get; set; }
        public bool? IsPayeDeducted3 { get; set; }
        public bool? IsEmployeePrsiDeducted3 { get; set; }
        public bool? IsEmployerPrsiDeducted3 { get; set; }
        public bool? IsUscDeducted3 { get; set; }
        public bool? IsAscDeducted3 { get; set; }
        public bool? IsPensionDeducted3 { get; set; }
        public bool? IsAccrueAnnualLeave3 { get; set; }
        public decimal? Rate4 { get; set; }
        public string Description4 { get; set; }
        public string Code4 { get; set; }
        public decimal? StandardHours4 { get; set; }
        public decimal? TimeAndAHalfHours4 { get; set; }
        public decimal? TimeAndAThirdHours4 { get; set; }
        public decimal? TimeAndAQuarterHours4 { get; set; }
        public decimal? DoubleHours4 { get; set; }
        public decimal? TripleHours4 { get; set; }
        public decimal? QuadrupleHours4 { get; set; }
        public string Department4 { get; set; }
        public bool? IsPayeDeducted4 { get; set; }
        public bool? IsEmployeePrsiDeducted4 { get; set; }
        public bool? IsEmployerPrsiDeducted4 { get; set; }
        public bool? IsUscDeducted4 { get; set; }
        public bool? IsAscDeducted4 { get; set; }
        public bool? IsPensionDeducted4 { get; set; }
        public bool? IsAccrueAnnualLeave4 { get; set; }
        public decimal? Rate5 { get; set; }
        public string Description5 { get; set; }
        public string Code5 { get; set; }
        public decimal? StandardHours5 { get; set; }
        public decimal? TimeAndAHalfHours5 { get; set; }
        public decimal? TimeAndAThirdHours5 { get; set; }
        public decimal? TimeAndAQuarterHours5 { get; set; }
        public decimal? DoubleHours5 { get; set; }
        public decimal? TripleHours5 { get; set; }
        public decimal? QuadrupleHours5 { get; set; }
        public string Department5 { get; set; }
        public bool? IsPayeDeducted5 { get; set; }
        public bool? IsEmployeePrsiDeducted5 { get; set; }
        public bool? IsEmployerPrsiDeducted5 { get; set; }
        public bool? IsUscDeducted5 { get; set; }
        public bool? IsAscDeducted5 { get; set; }
        public bool? IsPensionDeducted5 { get; set; }
        public bool? IsAccrueAnnualLeave5 { get; set; }

        /// <summary>
        /// Explicit interface member, so it is read and written through an IPostProcessImport cast;
        /// its value is copied onto every payment this row produces.
        /// </summary>
        long IPostProcessImport.ImportLineNumber { get; set; }

        /// <summary>
        /// Holds the imported columns by key, including GUID-shaped keys for employer rates; it
        /// must be non-null when AddEquivalentHourlyPayments runs, because each LINQ query here
        /// enumerates it.
        /// </summary>
        public Dictionary<string, object> ImportValues { get; set; }

        /// <summary>
        /// Appends payments in a fixed order: employer-rate payments first, in ImportValues
        /// enumeration order, then groups 1 to 5, each in the order standard, half, third, quarter,
        /// double, triple, quadruple. Nothing is added if no column yields a payment.
        /// </summary>
        public void AddEquivalentHourlyPayments(List<object> list)
        {
            List<HourlyPayment> hourlyPayments = new List<HourlyPayment>();

            // Selects keys shaped like a GUID, case-insensitively, with or without hyphens and
            // optionally wrapped in braces or parentheses; GetHourlyPaymentImportProperties
            // produces such keys in braces for employer hourly rates.
            foreach (KeyValuePair<string, object> kvp in
                ImportValues.Where(e => Regex.IsMatch(e.Key, @"^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)))
            {
                // A decimal value is used as is and a string is parsed with the current culture's
                // number format. Any other type, or a string that fails to parse, leaves hours at
                // zero, and the column is skipped.
                decimal hours = default(decimal);
                if (kvp.Value is decimal)
                {
                    hours = (decimal)kvp.Value;
                }
                else if (kvp.Value is string)
                {
                    decimal.TryParse((string)kvp.Value, out hours);
                }
                // Zero counts as no entry, so a column holding 0 produces no payment; negative
                // values are kept.
                if (hours != decimal.Zero)
                {
                    // Each payment gets the non-GUID columns plus only its own GUID key and value,
                    // so a row with two employer-rate columns yields two payments that each carry
                    // one rate key rather than both.
                    Dictionary<string, object> importValues = ImportValues.Where(e => !Regex.IsMatch(e.Key, @"^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase))
                        .ToDictionary(e => e.Key, e => e.Value);
                    importValues[kvp.Key] = kvp.Value;
                    // Only Hours, Multiplier 1 and ImportValues are set here; no custom rate or
                    // description is given, and the rate appears only as the GUID key left in
                    // ImportValues.
                    HourlyPayment hourlyPayment = new HourlyPayment
                    {
                        Hours = hours,
                        Multiplier = decimal.One,
                        ImportValues = importValues
                    };
                    ((IPostProcessImport)hourlyPayment).ImportLineNumber = ((IPostProcessImport)this).ImportLineNumber;
                    hourlyPayments.Add(hourlyPayment);
                }
            }
            // Groups 1 to 5 are expanded after the employer-rate payments; each call returns an
            // empty sequence when all seven hours fields of that group are null.
            hourlyPayments.AddRange(ImportHourlyPayments(
                Rate1, Description1, Code1, StandardHours1, TimeAndAHalfHours1, TimeAndAThirdHours1, TimeAndAQuarterHours1,
                DoubleHours1, TripleHours1, QuadrupleHours1, Department1, IsPayeDeducted1, IsEmployeePrsiDeducted1,
                IsEmployerPrsiDeducted1, IsUscDeducted1, IsAscDeducted1, IsPensionDeducted1, IsAccrueAnnualLeave1));
            hourlyPayments.AddRange(ImportHourlyPayments(
                Rate2, Description2, Code2, StandardHours2, TimeAndAHalfHours2, TimeAndAThirdHours2, TimeAndAQuarterHours2,
                DoubleHours2, TripleHours2, QuadrupleHours2, Department2, IsPayeDeducted2, IsEmployeePrsiDeducted2,
                IsEmployerPrsiDeducted2, IsUscDeducted2, IsAscDeducted2, IsPensionDeducted2, IsAccrueAnnualLeave2));
            hourlyPayments.AddRange(ImportHourlyPayments(
                Rate3, Description3, Code3, StandardHours3, TimeAndAHalfHours3, TimeAndAThirdHours3, TimeAndAQuarterHours3,
                DoubleHours3, TripleHours3, QuadrupleHours3, Department3, IsPayeDeducted3, IsEmployeePrsiDeducted3,
                IsEmployerPrsiDeducted3, IsUscDeducted3, IsAscDeducted3, IsPensionDeducted3, IsAccrueAnnualLeave3));
            hourlyPayments.AddRange(ImportHourlyPayments(
                Rate4, Description4, Code4, StandardHours4, TimeAndAHalfHours4, TimeAndAThirdHours4, TimeAndAQuarterHours4,
                DoubleHours4, TripleHours4, QuadrupleHours4, Department4, IsPayeDeducted4, IsEmployeePrsiDeducted4,
                IsEmployerPrsiDeducted4, IsUscDeducted4, IsAscDeducted4, IsPensionDeducted4, IsAccrueAnnualLeave4));
            hourlyPayments.AddRange(ImportHourlyPayments(
                Rate5, Description5, Code5, StandardHours5, TimeAndAHalfHours5, TimeAndAThirdHours5, TimeAndAQuarterHours5,
                DoubleHours5, TripleHours5, QuadrupleHours5, Department5, IsPayeDeducted5, IsEmployeePrsiDeducted5,
                IsEmployerPrsiDeducted5, IsUscDeducted5, IsAscDeducted5, IsPensionDeducted5, IsAccrueAnnualLeave5));
            // The caller's list receives the payments as objects; nothing already in it is removed
            // or checked for duplicates.
            list.AddRange(hourlyPayments);
        }

        /// <summary>
        /// Expands one numbered group into up to seven payments, one per non-null hours field, all
        /// sharing the group's rate and description. Example: StandardHours 8 and DoubleHours 2
        /// with Rate 15 give two payments, 8 hours at multiplier 1 and 2 hours at multiplier 2,
        /// both with CustomRate 15.
        /// </summary>
        private IEnumerable<HourlyPayment> ImportHourlyPayments(decimal? rate, string description, string code, decimal? standardHours,
            decimal? timeAndAHalfHours, decimal? timeAndAThirdHours, decimal? timeAndAQuarterHours, decimal? doubleHours, decimal? tripleHours, decimal? quadrupleHours,
            string department, bool? isPayeDeducted, bool? isEmployeePrsiDeducted, bool? isEmployerPrsiDeducted, bool? isUscDeducted, bool? isAscDeducted, bool? isPensionDeducted, bool? isAccrueAnnualLeave)
        {
            List<HourlyPayment> list = new List<HourlyPayment>();

            // GUID-keyed columns are dropped, so group payments carry no employer-rate key; the
            // group's code and department are then appended under the fixed keys Code and
            // Department, each skipped when null or empty.
            List<KeyValuePair<string, object>> importValues = ImportValues
                .Where(e => !Regex.IsMatch(e.Key, @"^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).ToList();
            if (!string.IsNullOrEmpty(code))
            {
                importValues.Add(new KeyValuePair<string, object>("Code", code));
            }
            if (!string.IsNullOrEmpty(department))
            {
                importValues.Add(new KeyValuePair<string, object>("Department", department));
            }

            // Zero is not null, so an explicit 0 here still creates a payment, unlike the GUID
            // columns handled above.
            if (standardHours != null)
            {
                // Each payment builds its own dictionary from importValues, so a change to one
                // payment's values does not reach the others.
                list.Add(new HourlyPayment
                {
                    Hours = standardHours.Value,
                    CustomRate = rate,
                    CustomDescription = description,
                    Multiplier = decimal.One,
                    ImportValues = importValues.ToDictionary(e => e.Key, e => e.Value)
                });
            }
            if (timeAndAHalfHours != null)
            {
                list.Add(new HourlyPayment
                {
                    Hours = timeAndAHalfHours.Value,
                    CustomRate = rate,
                    CustomDescription = description,
                    Multiplier = 1.5m,
                    ImportValues = importValues.ToDictionary(e => e.Key, e => e.Value)
                });        
            }
            // One and a third is stored rounded as 1.333333, so 3 hours times this multiplier is
            // 3.999999, not 4.
            if (timeAndAThirdHours != null)
            {
                list.Add(new HourlyPayment
                {
                    Hours = timeAndAThirdHours.Value,
                    CustomRate = rate,
                    CustomDescription = description,
                    Multiplier = 1.333333m,
                    ImportValues = importValues.ToDictionary(e => e.Key, e => e.Value)
                });
            }
            if (timeAndAQuarterHours != null)
            {
                list.Add(new HourlyPayment
                {
                    Hours = timeAndAQuarterHours.Value,
                    CustomRate = rate,
                    CustomDescription = description,
                    Multiplier = 1.25m,
                    ImportValues = importValues.ToDictionary(e => e.Key, e => e.Value)
                });
            }
            if (doubleHours != null)
            {
                list.Add(new HourlyPayment
                {
                    Hours = doubleHours.Value,
                    CustomRate = rate,
                    CustomDescription = description,
                    Multiplier = new decimal(2),
                    ImportValues = importValues.ToDictionary(e => e.Key, e => e.Value)
                });
            }
            if (tripleHours != null)
            {
                list.Add(new HourlyPayment
                {
                    Hours = tripleHours.Value,
                    CustomRate = rate,
                    CustomDescription = description,
                    Multiplier = new decimal(3),
                    ImportValues = importValues.ToDictionary(e => e.Key, e => e.Value)
                });
            }
            if (quadrupleHours != null)
            {
                list.Add(new HourlyPayment
                {
                    Hours = quadrupleHours.Value,
                    CustomRate = rate,
                    CustomDescription = description,
                    Multiplier = new decimal(4),
                    ImportValues = importValues.ToDictionary(e => e.Key, e => e.Value)
                });
            }

            // Flags are applied after all payments are built, so every payment of the group gets
            // the same settings; a null flag leaves whatever value the HourlyPayment already
            // holds.
            foreach (HourlyPayment hourlyPayment in list)
            {
                ((IPostProcessImport)hourlyPayment).ImportLineNumber = ((IPostProcessImport)this).ImportLineNumber;
                if (isPayeDeducted != null)
                {
                    hourlyPayment.IsPayeDeducted = isPayeDeducted.Value;
                }
                if (isEmployeePrsiDeducted != null)
                {
                    hourlyPayment.IsEmployeePrsiDeducted = isEmployeePrsiDeducted.Value;
                }
                if (isEmployerPrsiDeducted != null)
                {
                    hourlyPayment.IsEmployerPrsiDeducted = isEmployerPrsiDeducted.Value;
                }
                if (isUscDeducted != null)
                {
                    hourlyPayment.IsUscDeducted = isUscDeducted.Value;
                }
                if (isAscDeducted != null)
                {
                    hourlyPayment.IsAscDeducted = isAscDeducted.Value;
                }
                if (isPensionDeducted != null)
                {
                    hourlyPayment.IsPensionDeducted = isPensionDeducted.Value;
                }
                if (isAccrueAnnualLeave != null)
                {
                    hourlyPayment.IsAccrueAnnualLeave = isAccrueAnnualLeave.Value;
                }
            }

            return list;
        }

        /// <summary>
        /// Lists the columns a user can map for this import: the employee-matching columns first,
        /// then hourly-payment columns for five groups, matching the five numbered property sets on
        /// this class.
        /// </summary>
        public static List<ImportProperty> GetImportProperties(Entities context)
        {
            List<ImportProperty> importProperties = new List<ImportProperty>();
            importProperties.AddRange(ImportableDynamicPayslipItem.GetEmployeeMatchingImportProperties());
            importProperties.AddRange(GetHourlyPaymentImportProperties(context, 5));
            return importProperties;
        }

        /// <summary>
        /// Builds column definitions whose names match this class's properties, with optional
        /// prefixes; a null prefix adds nothing, since C# concatenation and interpolation treat
        /// null as empty. With count 2 and no prefixes it yields Rate1 through
        /// IsAccrueAnnualLeave1, then the same eighteen for 2, after any employer-rate columns.
        /// </summary>
        internal static IEnumerable<ImportProperty> GetHourlyPaymentImportProperties(Entities context, int count, string propertyNamePrefix = null, string groupNamePrefix = null)
        {
            List<ImportProperty> importProperties = new List<ImportProperty>();

            // Without a context no employer-rate columns are offered, and only the numbered groups
            // appear.
            if (context != null)
            {
                // Only rates with no employee and a non-empty description qualify; each becomes a
                // column keyed by its Guid in braces, the shape AddEquivalentHourlyPayments looks
                // for.
                foreach (HourlyRate hourlyRate in context.HourlyRates.Where(e => !e.EmployeeId.HasValue && !string.IsNullOrEmpty(e.Description)))
                {
                    // The label shows the rate with at least two and at most four decimals plus
                    // group separators, under the current culture: 12.5 becomes 12.50 and 12.34567
                    // becomes 12.3457.
                    importProperties.Add(new ImportPostProcessValue(propertyNamePrefix + @"{" + hourlyRate.Guid + @"}", groupNamePrefix + "Payment using employer hourly rate",
                        $"Number of hours at {hourlyRate.Description} ({"€"}{hourlyRate.Rate:#,0.00##} per hour)"));
                }
            }

            // paymentNumber runs from 1 to count inclusive; a count of zero or less adds no
            // numbered columns.
            for (int paymentNumber = 1; paymentNumber <= count; paymentNumber++)
            {
                importProperties.AddRange(new[]
                {
                    new ImportProperty($"{propertyNamePrefix}Rate{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Rate per hour (if different from standard rate)"),
                    new ImportProperty($"{propertyNamePrefix}Description{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Description"),
                    new ImportProperty($"{propertyNamePrefix}StandardHours{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Number of normal hours"),
                    new ImportProperty($"{propertyNamePrefix}TimeAndAHalfHours{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Number of time and a half hours"),
                    new ImportProperty($"{propertyNamePrefix}TimeAndAThirdHours{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Number of time and a third hours"),
                    new ImportProperty($"{propertyNamePrefix}TimeAndAQuarterHours{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Number of time and a quarter hours"),
                    new ImportProperty($"{propertyNamePrefix}DoubleHours{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Number of double time hours"),
                    new ImportProperty($"{propertyNamePrefix}TripleHours{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Number of triple time hours"),
                    new ImportProperty($"{propertyNamePrefix}QuadrupleHours{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Number of quadruple time hours"),
                    new ImportProperty($"{propertyNamePrefix}Department{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Department"),
                    new ImportProperty($"{propertyNamePrefix}Code{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Code"),
                });
                // The seven deduction and leave flags form a second batch for the same group, so
                // each group lists its money and hours columns before its flags.
                importProperties.AddRange(new[]
                {
                    new ImportProperty($"{propertyNamePrefix}IsPayeDeducted{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Is tax deductible"),
                    new ImportProperty($"{propertyNamePrefix}IsEmployeePrsiDeducted{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Is employee PRSI deductible"),
                    new ImportProperty($"{propertyNamePrefix}IsEmployerPrsiDeducted{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Is employer PRSI deductible"),
                    new ImportProperty($"{propertyNamePrefix}IsUscDeducted{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Is USC deductible"),
                    new ImportProperty($"{propertyNamePrefix}IsAscDeducted{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Is ASC deductible"),
                    new ImportProperty($"{propertyNamePrefix}IsPensionDeducted{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Is pension deductible"),
                    new ImportProperty($"{propertyNamePrefix}IsAccrueAnnualLeave{paymentNumber}", $"{groupNamePrefix}Payment {paymentNumber}",
                        $"Payment {paymentNumber} - Accrues annual leave")
                });
            }

            return importProperties;
        }
    }
}
