/*
 * Builds the full set of employee fields an import can fill, as one ordered list of ImportProperty
 * descriptors, rebuilt on every call with no shared state. Each entry gives a target name, a
 * display label and a group, plus, where set, required/identity flags, alternative display names,
 * a validation pattern, a coercion function for raw text, or, for ImportStaticField entries, a
 * type with the spellings accepted for each value. The list keeps insertion order, so entries stay
 * clustered by group from Identity through Mid Year Start. The isMidYear flag only decides whether
 * the Mid Year Start entries are real descriptors or null placeholders.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Common;
using Belvovan.Utilities;
using Belvovan.Utilities.Importing;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Employee entity
    /// </summary>
    public partial class Employee : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject, INotifyAfterAdded, INotifyAfterDeleted, Belvovan.BrightPay.Cloud.Data.IEmployee
    {
        #region Import Characteristics
        /// <summary>
        /// Returns a new list on each call, so callers may change it freely. The list length is the
        /// same whichever way isMidYear is set, because the mid-year slots are filled with null
        /// rather than left out. Any code that walks the result must therefore expect null entries
        /// when isMidYear is false.
        /// </summary>
        public static List<ImportProperty> GetImportProperties(bool isMidYear)
        {
            // Shared by the monetary and cumulative entries so a blank cell reads as zero: null or
            // "" becomes "0", while "125.50" passes through unchanged. Whitespace-only text such
            // as " " is not empty, so it is returned as is.
            Func<string, string> defaultZeroCoersionFunction = value => string.IsNullOrEmpty(value) ? "0" : value;
            List<ImportProperty> importProperties = new List<ImportProperty>();

            #region Identity
            // Only Name and Surname are both required and identity fields. WorksNumber, PpsNumber
            // and the employment ID are identity fields but not required, so a row can supply its
            // name with none of those.
            importProperties.Add(new ImportProperty(nameof(Name)) { IsRequired = true, IsIdentity = true,GroupName = "Identity",DisplayNameAliases = new string[]{"Forename","First Name"} });
            importProperties.Add(new ImportProperty(nameof(Surname)) { IsRequired = true, IsIdentity = true, GroupName = "Identity", DisplayNameAliases = new string[] { "Last Name", "Second Name" } });
            importProperties.Add(new ImportProperty(nameof(WorksNumber), "Works Number") { IsIdentity = true, GroupName = "Identity", DisplayNameAliases = new string[] { "Works Reference" } });
            // The pattern reads as seven digits, then one letter from A to W, then an optional
            // second letter in the same range. Nothing here says whether the pattern must match
            // the whole cell or only part of it.
            importProperties.Add(new ImportProperty(nameof(PpsNumber), "PPS Number") { IsIdentity = true, GroupName = "Identity", Pattern = "[0-9]{7}[A-W][A-W]?", DisplayNameAliases = new string[] { "pps","ppsn","pps no.","pps no" } });
            // The import name carries an Import_ prefix, so it differs from the entity property,
            // and AliasForPropertyName points back to EmploymentId by nameof. That reference
            // follows a rename, while the prefixed literal does not.
            importProperties.Add(new ImportProperty("Import_" + nameof(EmploymentId), "Employment ID") { IsIdentity = true, AliasForPropertyName = nameof(EmploymentId), GroupName = "Identity", DisplayNameAliases = new string[] { "id", "emp id", "employee id" } });
            #endregion

            #region Personal Details
            importProperties.Add(new ImportProperty(nameof(Title)) { GroupName = "Personal Details" });
            importProperties.Add(new ImportProperty(nameof(MiddleName), "Middle Name") { GroupName = "Personal Details" });
            // ImportStaticField entries take a type plus AlternateValues, which map each value to
            // the extra text spellings it accepts. Here "m" and "man" are listed for Male, and "f"
            // and "woman" for Female.
            importProperties.Add(new ImportStaticField(nameof(Gender), "Gender", typeof(Gender)) { GroupName = "Personal Details", AlternateValues = new Dictionary<object, string[]> { { Gender.Male, new string[] { "m", "boy", "man", "men" } }, { Gender.Female, new string[] { "f", "girl", "woman", "women" } } } });
            importProperties.Add(new ImportProperty(nameof(DateOfBirth), "Date of Birth") { GroupName = "Personal Details", DisplayNameAliases = new string[] { "DOB", "Birth Date" } });
            importProperties.Add(new ImportProperty(nameof(Nationality), "Nationality") { GroupName = "Personal Details" });
            importProperties.Add(new ImportProperty(nameof(PassportNumber), "Passport Number") { GroupName = "Personal Details", DisplayNameAliases = new string[] { "passport","passport no","passport no." } });
            #endregion

            #region Contact Details
            importProperties.Add(new ImportProperty(nameof(AddressLine1), "Address Line 1") { GroupName = "Contact Details", DisplayNameAliases = new string[] { "Address 1" } });
            importProperties.Add(new ImportProperty(nameof(AddressLine2), "Address Line 2") { GroupName = "Contact Details", DisplayNameAliases = new string[] { "Address 2" } });
            importProperties.Add(new ImportProperty(nameof(AddressLine3), "Address Line 3") { GroupName = "Contact Details", DisplayNameAliases = new string[] { "Address 3" } });
            // County and Country give a type but no AlternateValues, so only whatever spellings
            // the type itself provides are available for them.
            importProperties.Add(new ImportStaticField(nameof(County),"County",typeof(County)) { GroupName = "Contact Details" });
            // The pattern reads as a three-character start, which is either one letter from the
            // listed set followed by two digits or the literal D6W. After that comes an optional
            // single space and four characters drawn from the digits and the same letter set. Only
            // upper-case letters appear in the pattern.
            importProperties.Add(new ImportProperty(nameof(Eircode), "Eircode") { GroupName = "Contact Details", Pattern = "(([ACDEFHKNPRTVWXY][0-9][0-9])|(D6W)) ?[0-9ACDEFHKNPRTVWXY]{4}" });
            importProperties.Add(new ImportStaticField(nameof(Country), "Country", typeof(Country)) { GroupName = "Contact Details" });
            // The local part is one or more runs of the listed characters joined by single dots,
            // followed by @. After that come one or more dot-ended labels and a final label; each
            // label starts and ends with a letter or digit, with hyphens allowed only inside it.
            importProperties.Add(new ImportProperty("Import_EmailAddress", "Email Address") { GroupName = "Contact Details", Pattern = "[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?\\.)+[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?",DisplayNameAliases = new string[] { "Email","E-mail Address","E-Mail" } });
            // Several entries, such as this one and Department, use Import_-prefixed literal names
            // with no alias back to an entity property. The link between those names and real
            // members is not checked by the compiler.
            importProperties.Add(new ImportProperty("Import_PhoneNumber", "Phone Number") { GroupName = "Contact Details",DisplayNameAliases = new string[] { "Phone","Mobile","Mobile Number","Telephone Number" } });
            #endregion

            #region Employment Details
            importProperties.Add(new ImportProperty("Import_Department", "Department") { GroupName = "Employment Details" });
            // Numeric and yes/no spellings are paired here: "1", "yes", "true" and "y" go to
            // Proprietary, and "0", "no", "false" and "n" go to None. NonProprietary is listed
            // only under the spelling "non-proprietary".
            importProperties.Add(new ImportStaticField(nameof(Directorship),"Directorship",typeof(Directorship)) { GroupName = "Employment Details", AlternateValues = new Dictionary<object, string[]> { { Directorship.None, new string[] { "0","no","false","n" } }, { Directorship.NonProprietary, new string[] { "non-proprietary" } }, { Directorship.Proprietary, new string[] { "1", "yes", "true", "y" } } } });
            // Each basis gets short codes as well as longer forms. For example "w1", "week 1" and
            // "week 1/month 1" all appear under WeekOne, and "e" and "emer" under Emergency.
            importProperties.Add(new ImportStaticField(nameof(CalculationBasis), "Calculation Basis", typeof(CalculationBasis)) { GroupName = "Employment Details", AlternateValues = new Dictionary<object, string[]> { { CalculationBasis.Cumulative, new string[] { "c","cum","standard","normal" } }, { CalculationBasis.WeekOne, new string[] { "w","week1","week1month1","w1m1","w1","week/month 1","week 1","week 1/month 1" } }, { CalculationBasis.Emergency, new string[] { "e","emer" } } } });
            // This flag and the other Has/Is entries are plain ImportProperty entries with no
            // AlternateValues or coercion. How their text turns into a value is not set in this
            // list.
            importProperties.Add(new ImportProperty("Import_HasPayeExclusionOrder", "Has PAYE Exclusion Order") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty("Import_HasA1Certificate", "Has A1 Certificate") { GroupName = "Employment Details" });
            // The tax credit and cut-off amounts get no coercion function, unlike the
            // previous-employment and pay-rate amounts, so a blank cell is passed on as blank
            // rather than "0".
            importProperties.Add(new ImportProperty(nameof(AnnualPayeCredit), "Annual Tax Credit") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty(nameof(AnnualPayeCutOffPoint), "Annual Tax Cut-Off Point") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty("Import_IsExemptFromUsc", "Is Exempt From USC") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty(nameof(AnnualUscCutOffPoint1), "Annual USC Cut-Off Point 1") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty(nameof(AnnualUscCutOffPoint2), "Annual USC Cut-Off Point 2") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty(nameof(AnnualUscCutOffPoint3), "Annual USC Cut-Off Point 3") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty(nameof(PrsiSubClassName), "PRSI Class") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty("Import_IsExemptFromPrsi", "Is Exempt From PRSI") { GroupName = "Employment Details" });
            // The spellings for Ordinary include the empty string. Every other reason is listed
            // both in its underscored upper-case form and with spaces, such as "UNDER_16" and
            // "UNDER 16"; Other has only "OTHER".
            importProperties.Add(new ImportStaticField(nameof(PrsiStatus), "PRSI Exemption Reason", typeof(PrsiStatus)) { GroupName = "Employment Details", AlternateValues = new Dictionary<object, string[]> { { PrsiStatus.Ordinary, new string[] { "", "Ordinary" } }, { PrsiStatus.A1PortableDocument, new string[] { "A_1_PORTABLE_DOCUMENT", "A1 PORTABLE DOCUMENT", "A1" } }, { PrsiStatus.CertificateOfCoverage, new string[] { "CERTIFICATE_OF_COVERAGE", "CERTIFICATE OF COVERAGE" } }, { PrsiStatus.PostedWorkerOtherNotification, new string[] { "POSTED_WORKER_OTHER_NOTIFICATION", "POSTED WORKER OTHER NOTIFICATION" } }, { PrsiStatus.FamilyMember, new string[] { "FAMILY_MEMBER", "FAMILY MEMBER" } }, { PrsiStatus.Under16, new string[] { "UNDER_16", "UNDER 16" } }, { PrsiStatus.SocialWelfareScheme, new string[] { "SOCIAL_WELFARE_SCHEME", "SOCIAL WELFARE SCHEME" } }, { PrsiStatus.Other, new string[] { "OTHER" } } } });
            // AnnualLpt, like many names below, is a string literal rather than nameof. Renaming
            // the matching member would leave this name unchanged and the compiler would not flag
            // it.
            importProperties.Add(new ImportProperty("AnnualLpt", "Total LPT to be Deducted") { GroupName = "Employment Details" });
            // Under this mapping "y", "yes" and "sat" all go to Pre2013SatScheme, and "n" and
            // "n/a" go to NotApplicable. The fat and sps schemes each accept only their own short
            // name.
            importProperties.Add(new ImportStaticField(nameof(AscCalculationMethod), "ASC Calculation Method", typeof(AscCalculationMethod)) { GroupName = "Employment Details", AlternateValues = new Dictionary<object, string[]> { { AscCalculationMethod.NotApplicable, new string[] { "n", "n/a", "not applicable" } }, { AscCalculationMethod.Pre2013SatScheme, new string[] { "y", "yes", "sat" } }, { AscCalculationMethod.Pre2013FatScheme, new string[] { "fat" } }, { AscCalculationMethod.SpsScheme, new string[] { "sps" } } } });
            importProperties.Add(new ImportProperty("IsEarlyStatePension", "Is in Receipt of Early State Pension") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty("IsShadowPayroll", "Shadow Payroll") { GroupName = "Employment Details" });
            // The alternate spellings range from short forms such as "8%" and "days per year" to
            // full sentences such as the per-month wording, and all of them are listed.
            importProperties.Add(new ImportStaticField(nameof(AnnualLeaveEntitlementCalculationMethod), "Annual Leave Entitlement Calculation Method", typeof(AnnualLeaveEntitlementCalculationMethod)) { GroupName = "Employment Details", AlternateValues = new Dictionary<object, string[]> { { AnnualLeaveEntitlementCalculationMethod.EightPercentOfHoursWorked, new string[] {"8% hours worked","8% of hours worked","8%" } }, { AnnualLeaveEntitlementCalculationMethod.NumberOfDaysPerMonth, new string[] { "set number of annual leave days per month in which at least 117 hours worked","number of days per month","days per month" } }, { AnnualLeaveEntitlementCalculationMethod.NumberOfDaysPerYear, new string[] { "set number of annual leave days per annum","number of days per year","days per year" } } } });
            importProperties.Add(new ImportProperty("Import_LeaveYearStartDate", "Leave Year Start Date") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty("IsAnnualLeaveCarriedOver", "Is Annual Leave Carried Over From Previous Year") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty("NumberOfAnnualLeaveDaysFromPreviousYear", "Number of Annual Leave Days Carried Over From Previous Year") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty("NumberOfAnnualLeaveDaysInYear", "Number of Annual Leave Days in Year") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty("NumberOfAnnualLeaveDaysInMonth", "Number of Annual Leave Days in Month") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty("NumberOfHoursInDay", "Number of Hours in Working Day") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty("IsMondayWorked", "Is Monday a Typical Working Day") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty("IsTuesdayWorked", "Is Tuesday a Typical Working Day") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty("IsWednesdayWorked", "Is Wednesday a Typical Working Day") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty("IsThursdayWorked", "Is Thursday a Typical Working Day") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty("IsFridayWorked", "Is Friday a Typical Working Day") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty("IsSaturdayWorked", "Is Saturday a Typical Working Day") { GroupName = "Employment Details" });
            importProperties.Add(new ImportProperty("IsSundayWorked", "Is Sunday a Typical Working Day") { GroupName = "Employment Details" });
            #endregion

            #region Starter/Leaver
            importProperties.Add(new ImportProperty(nameof(StartDate), "Start Date") { GroupName = "Starter/Leaver", DisplayNameAliases = new string[] { "Work Start Date" } });
            // Every previous-employment amount uses the zero coercion, so a starter row may leave
            // any of these cells blank and still supply "0".
            importProperties.Add(new ImportProperty("PreviousEmploymentPayeablePay", "Previous Employment Taxable Pay") { GroupName = "Starter/Leaver", CoersionFunction = defaultZeroCoersionFunction, });
            importProperties.Add(new ImportProperty("PreviousEmploymentPaye", "Previous Employment Tax") { GroupName = "Starter/Leaver", CoersionFunction = defaultZeroCoersionFunction, });

            importProperties.Add(new ImportProperty("PreviousEmploymentUscablePay", "Previous Employment USC-able Pay") { GroupName = "Starter/Leaver", CoersionFunction = defaultZeroCoersionFunction, });
            importProperties.Add(new ImportProperty("PreviousEmploymentUsc", "Previous Employment USC") { GroupName = "Starter/Leaver", CoersionFunction = defaultZeroCoersionFunction, });

            importProperties.Add(new ImportProperty("PreviousEmploymentAscablePay", "Previous Employment ASC-able Pay") { GroupName = "Starter/Leaver", CoersionFunction = defaultZeroCoersionFunction, });
            importProperties.Add(new ImportProperty("PreviousEmploymentAsc", "Previous Employment ASC") { GroupName = "Starter/Leaver", CoersionFunction = defaultZeroCoersionFunction, });
            importProperties.Add(new ImportProperty(nameof(LeaveDate), "Leave Date") { GroupName = "Starter/Leaver", DisplayNameAliases = new string[] { "Work End Date" } });
            importProperties.Add(new ImportProperty(nameof(IsDeceased), "Is Deceased") { GroupName = "Starter/Leaver" });
            #endregion

            #region Payment
            // This is the only entry in the list that sets IsNullOrEmptyAllowed to false. Its keys
            // are long literals rather than members of the named type. Each key is paired with the
            // spellings shown; the text "4" maps to key 3L, not 4L, and "2" and "f" both map to
            // key 2L. No key 4L is listed.
            importProperties.Add(new ImportStaticField(nameof(PeriodTypeId), "Payment Frequency", typeof(PeriodTypeId)) { GroupName = "Payment", IsNullOrEmptyAllowed = false, AlternateValues = new Dictionary<object, string[]> { { 1L, new string[] { "w", "weekly" } }, { 2L, new string[] { "f", "fortnightly", "2", "2 weekly", "2-weekly", "two weekly", "two-weekly", "2 week", "2-week", "two week", "two-week" } }, { 3L, new string[] { "4", "four week", "four weekly", "fourweekly", "four-weekly", "4week", "4-week", "4 week", "4weekly", "4-weekly", "4 weekly" } }, { 5L, new string[] { "m", "monthly" } } } });
            // All four pay rates use the zero coercion. A row that fills only PeriodRate therefore
            // still gives "0" for the annual, daily and hourly rates.
            importProperties.Add(new ImportProperty("AnnualRate","Annual Pay Rate") { GroupName = "Payment", CoersionFunction = defaultZeroCoersionFunction, });
            importProperties.Add(new ImportProperty("PeriodRate","Period Pay Rate") { GroupName = "Payment", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "Gross Salary" } });
            importProperties.Add(new ImportProperty("DailyRate","Standard Daily Rate of Pay") { GroupName = "Payment", CoersionFunction = defaultZeroCoersionFunction,DisplayNameAliases = new string[] { "daily rate" ,"daily pay rate"} });
            importProperties.Add(new ImportProperty("HourlyRate","Standard Hourly Rate of Pay") { GroupName = "Payment", CoersionFunction = defaultZeroCoersionFunction,DisplayNameAliases = new string[] { "hourly rate","hourly pay rate" } });
            // The property name is a literal string here, while the type is given by typeof.
            // Credit transfer accepts the widest set of spellings, including "e", "bank" and
            // "transfer".
            importProperties.Add(new ImportStaticField("PaymentMethod","Payment Method",typeof(PaymentMethod)) { GroupName = "Payment", AlternateValues = new Dictionary<object, string[]> { { PaymentMethod.Cash, new string[] { "c","coins","notes" } }, { PaymentMethod.Cheque, new string[] { "q","cheques" } }, { PaymentMethod.CreditTransfer, new string[] { "e", "credit transfer", "bacs", "bank transfer","banktransfer","bank", "money transfer","moneytransfer","transfer", "funds transfer","fundstransfer","funds" } } } });
            importProperties.Add(new ImportProperty(nameof(PaymentBankName), "Payment Bank Name") { GroupName = "Payment", DisplayNameAliases = new string[] { "Bank Name" } });
            importProperties.Add(new ImportProperty(nameof(PaymentBankBranch), "Payment Bank Branch") { GroupName = "Payment", DisplayNameAliases = new string[] { "Bank Branch" } });
            // The pattern expects pairs of digits joined by hyphens, as in 90-12-34. The coercion
            // below turns bare six-character input into that form before the pattern applies.
            importProperties.Add(new ImportProperty(nameof(PaymentBankSortCode), "Payment Bank Sort Code") { GroupName = "Payment", Pattern = @"[0-9]{2}\-[0-9]{2}\-[0-9]{2}", CoersionFunction = s => 
            { 
                // Whitespace is stripped first so that the length test counts only the remaining
                // characters. For example "90 12 34" becomes "901234".
                string result = System.Text.RegularExpressions.Regex.Replace(s, @"\s+", ""); // remove any spaces
                // Only an exact length of 6 gets hyphens. "90-12-34" has length 8 and is returned
                // as is, and a 7-character value is also returned unchanged. There is no
                // empty-input branch, so "" comes back as "".
                if (result.Length == 6)
                {
                    // Characters are taken by index in pairs. With "901234", positions 0-1, 2-3
                    // and 4-5 give "90-12-34".
                    result = $"{result[0]}{result[1]}-{result[2]}{result[3]}-{result[4]}{result[5]}"; //put hypens in if missing
                }
                return result; 
            } });
            importProperties.Add(new ImportProperty(nameof(PaymentBankAccountName), "Payment Bank Account Name") { GroupName = "Payment", DisplayNameAliases = new string[] { "Bank Account Name" } });
            // The account number must be eight digits, with no coercion. Spaces or dashes in the
            // cell are therefore left in place, unlike the sort code handling above.
            importProperties.Add(new ImportProperty("PaymentBankAccountNumber", "Payment Bank Account Number") { GroupName = "Payment", Pattern = "[0-9]{8}", DisplayNameAliases = new string[] { "Bank Account Number" } });
            importProperties.Add(new ImportProperty(nameof(PaymentBankReference), "Payment Bank Reference") { GroupName = "Payment", DisplayNameAliases = new string[] { "Bank Reference" } });
            importProperties.Add(new ImportProperty(nameof(PaymentBic), "Payment BIC") { GroupName = "Payment", DisplayNameAliases = new string[] { "BIC" } });
            importProperties.Add(new ImportProperty(nameof(PaymentIban), "Payment IBAN") { GroupName = "Payment", DisplayNameAliases = new string[] { "IBAN" } });
            #endregion

            #region HR
            importProperties.Add(new ImportProperty(nameof(JobTitle),"Job Title") { GroupName = "HR"});
            importProperties.Add(new ImportProperty("DocumentPassword","Document Password") { GroupName = "HR", DisplayNameAliases = new string[] { "Password" } });
            // These two entries use literal names for the cloud-related flags and, like the other
            // flags, carry no alternate spellings.
            importProperties.Add(new ImportProperty("CloudIsSelfServiceEnabled", "BrightPay Connect - Enable Self Service") { GroupName = "HR" });
            importProperties.Add(new ImportProperty("CloudIsConfidential", "BrightPay Connect - Is Confidential") { GroupName = "HR" });
            importProperties.Add(new ImportProperty(nameof(StartingSalary), "Starting Salary") { GroupName = "HR" });
            importProperties.Add(new ImportProperty(nameof(NextReviewDate), "Next Review Date") { GroupName = "HR" });
            importProperties.Add(new ImportProperty(nameof(MedicalInformation), "Medical Information") { GroupName = "HR" });
            importProperties.Add(new ImportProperty(nameof(Notes), "Notes") { GroupName = "HR" });
            #endregion

            #region Mid Year Start
            // When isMidYear is false, the conditional adds null in this slot and in every slot
            // below, keeping the list size and each entry's position fixed.
            importProperties.Add(isMidYear ? new ImportProperty(nameof(StartingCumulativePayeablePay), "Mid Year Cumulative Taxable Pay") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "Taxable Pay to Date" } } : null);
            importProperties.Add(isMidYear ? new ImportProperty(nameof(StartingCumulativePaye), "Mid Year Cumulative Tax") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "Tax to Date" } } : null);

            importProperties.Add(isMidYear ? new ImportProperty(nameof(StartingCumulativeUscablePay), "Mid Year Cumulative USC-able Pay") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "USC-able Pay to Date" } } : null);
            importProperties.Add(isMidYear ? new ImportProperty(nameof(StartingCumulativeUsc), "Mid Year Cumulative USC") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "USC to Date" } } : null);

            importProperties.Add(isMidYear ? new ImportProperty(nameof(StartingCumulativeAscablePay), "Mid Year Cumulative ASC-able Pay") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "ASC-able Pay to Date" } } : null);
            importProperties.Add(isMidYear ? new ImportProperty(nameof(StartingCumulativeAsc), "Mid Year Cumulative ASC") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "ASC to Date" } } : null);

            importProperties.Add(isMidYear ? new ImportProperty(nameof(StartingCumulativeLpt), "Mid Year Cumulative LPT") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "LPT to Date" } } : null);

            importProperties.Add(isMidYear ? new ImportProperty(nameof(StartingCumulativeEmployeePrsiablePay), "Mid Year Cumulative Employee PRSI-able Pay") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "Employee PRSI-able Pay to Date" } } : null);
            importProperties.Add(isMidYear ? new ImportProperty(nameof(StartingCumulativeEmployeePrsi), "Mid Year Cumulative Employee PRSI") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "Employee PRSI to Date" } } : null);

            importProperties.Add(isMidYear ? new ImportProperty(nameof(StartingCumulativeEmployerPrsiablePay), "Mid Year Cumulative Employer PRSI-able Pay") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "Employer PRSI-able Pay to Date" } } : null);
            importProperties.Add(isMidYear ? new ImportProperty(nameof(StartingCumulativeEmployerPrsi), "Mid Year Cumulative Employer PRSI") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "Employer PRSI to Date" } } : null);

            // The Replace call is a plain text replace on the shared pattern string, not a change
            // to the regex itself, so each "0" character in it is followed by "O" in the copy
            // given here. Strings are immutable, so PrsiSubclass.RegularExpression itself is left
            // untouched. All four subclass slots build the same adjusted pattern.
            importProperties.Add(isMidYear ? new ImportProperty("Import_PrsiSubclass1", "Mid Year PRSI Class 1") { GroupName = "Mid Year Start", Pattern = PrsiSubclass.RegularExpression.Replace("0", "0O"), } : null);
            // This inline coercion behaves exactly like defaultZeroCoersionFunction, mapping null
            // or "" to "0", and it is repeated for all four insurable-weeks slots.
            importProperties.Add(isMidYear ? new ImportProperty("Import_InsurableWeeks1", "Mid Year Cumulative Insurable Weeks at PRSI Class 1") { GroupName = "Mid Year Start", CoersionFunction = x => string.IsNullOrEmpty(x) ? "0" : x, } : null);

            importProperties.Add(isMidYear ? new ImportProperty("Import_PrsiSubclass2", "Mid Year PRSI Class 2") { GroupName = "Mid Year Start", Pattern = PrsiSubclass.RegularExpression.Replace("0", "0O"), } : null);
            importProperties.Add(isMidYear ? new ImportProperty("Import_InsurableWeeks2", "Mid Year Cumulative Insurable Weeks at PRSI Class 2") { GroupName = "Mid Year Start", CoersionFunction = x => string.IsNullOrEmpty(x) ? "0" : x, } : null);

            importProperties.Add(isMidYear ? new ImportProperty("Import_PrsiSubclass3", "Mid Year PRSI Class 3") { GroupName = "Mid Year Start", Pattern = PrsiSubclass.RegularExpression.Replace("0", "0O"), } : null);
            importProperties.Add(isMidYear ? new ImportProperty("Import_InsurableWeeks3", "Mid Year Cumulative Insurable Weeks at PRSI Class 3") { GroupName = "Mid Year Start", CoersionFunction = x => string.IsNullOrEmpty(x) ? "0" : x, } : null);

            importProperties.Add(isMidYear ? new ImportProperty("Import_PrsiSubclass4", "Mid Year PRSI Class 4") { GroupName = "Mid Year Start", Pattern = PrsiSubclass.RegularExpression.Replace("0", "0O"), } : null);
            importProperties.Add(isMidYear ? new ImportProperty("Import_InsurableWeeks4", "Mid Year Cumulative Insurable Weeks at PRSI Class 4") { GroupName = "Mid Year Start", CoersionFunction = x => string.IsNullOrEmpty(x) ? "0" : x, } : null);

            // Unlike most of its neighbours, this cumulative field is named by a literal string
            // rather than nameof.
            importProperties.Add(isMidYear ? new ImportProperty("StartingCumulativePensionablePay", "Mid Year Cumulative Pension-able Pay") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "Pension-able Pay to Date" } } : null);

            // The pension scheme type is an ImportStaticField with no AlternateValues, so it gets
            // no extra spellings here. Like the entries around it, it becomes null when isMidYear
            // is false.
            importProperties.Add(isMidYear ? new ImportStaticField(nameof(StartingCumulativePensionSchemeType), "Mid Year Pension Scheme Type", typeof(PensionSchemeType)) { GroupName = "Mid Year Start" } : null);

            importProperties.Add(isMidYear ? new ImportProperty(nameof(StartingCumulativeEmployeePension), "Mid Year Cumulative Employee Pension") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "Employee Pension to Date" } } : null);
            importProperties.Add(isMidYear ? new ImportProperty(nameof(StartingCumulativeEmployerPension), "Mid Year Cumulative Employer Pension") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "Employer Pension to Date" } } : null);

            // The SSP days count uses the same zero coercion as the money amounts, so a blank
            // count reads as "0".
            importProperties.Add(isMidYear ? new ImportProperty(nameof(StartingCumulativeSspAllowedDays), "Mid Year Cumulative SSP days") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "SSP Days to Date" } } : null);
            importProperties.Add(isMidYear ? new ImportProperty(nameof(StartingCumulativeSsp), "Mid Year Cumulative SSP") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "SSP to Date" } } : null);

            importProperties.Add(isMidYear ? new ImportProperty(nameof(StartingCumulativeNotionalPay), "Mid Year Cumulative Notional Pay") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "Notional Pay to Date" } } : null);

            importProperties.Add(isMidYear ? new ImportProperty(nameof(StartingCumulativeMedicalInsurance), "Mid Year Cumulative Medical Insurance") { GroupName = "Mid Year Start", CoersionFunction = defaultZeroCoersionFunction, DisplayNameAliases = new string[] { "Medical Insurance to Date" } } : null);
            #endregion

            // The caller receives the list in insertion order, grouped as built, with null slots
            // present when isMidYear is false.
            return importProperties;
        }
        #endregion
    }
}
