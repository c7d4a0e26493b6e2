/*
 * Builds the JSON request body that reports an employee's benefit items (small-benefit exemptions,
 * remote working allowances, and travel and subsistence amounts) to the payroll endpoint, and
 * marks those items as sent once the server answers with status 200. One Populate overload writes
 * a single item with item-based ids. The other writes a same-date batch grouped by employee, with
 * ids built from the date. Both overloads store the JSON in RequestJson and remember the items in
 * _expenses. The IBexSubmissionSource members then supply the path and body and handle the
 * response, so Populate must run before ProcessResponse. GetPayrollSubmissions wraps each item in
 * its own submission and populates them one after another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data.Bex
{
    /// <summary>
    /// One instance holds a single request. Each Populate call replaces both RequestJson and
    /// _expenses, so an instance reused for a second Populate forgets the items of the first.
    /// </summary>
    public class BexPayrollSubmission : IBexSubmissionSource
    {
        /// <summary>
        /// Items covered by the last Populate; ProcessResponse marks exactly these as sent, and it
        /// is null until Populate runs. The batch overload keeps the caller's list itself rather
        /// than a copy, so items added to or removed from that list afterwards change what gets
        /// marked.
        /// </summary>
        private List<ISubmittableBenefitableItem> _expenses;
        
        /// <summary>
        /// Request body from the last Populate, handed out unchanged by GetRequestContent.
        /// </summary>
        public string RequestJson { get; set; }

        public BexPayrollSubmission() { }

        /// <summary>
        /// Writes a request for one item: a single employee, a runReference, and expense ids built
        /// from the item's own id through GetId. A null context or expense throws before anything
        /// is written or stored.
        /// </summary>
        public async Task Populate(Entities context, ISubmittableBenefitableItem expense, BexSubmission submission)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            if (expense == null)
                throw new ArgumentNullException("expense");

            // Status is Populating only while the JSON is being written and goes back to Idle at
            // the end; a null submission is allowed and simply skips both updates.
            if (submission != null)
                submission.Status = BexSubmissionStatus.Populating;

            var employee = expense.Employee;
            var paymentDate = expense.Date;

            // Stored before writing, so ProcessResponse later marks just this one item.
            _expenses = new List<ISubmittableBenefitableItem> { expense };

            using (var sw = new StringWriter())
            {
                using (var jw = new JsonTextWriter(sw))
                {
                    // Dates written through this writer, such as paymentDate and dob, come out as
                    // year-month-day with no time part.
                    jw.DateFormatString = "yyyy-MM-dd";

                    // The indentation below mirrors the JSON nesting: root object, employer
                    // object, employees array, one employee object, and that employee's expenses
                    // array.
                    await jw.WriteStartObjectAsync();
                        await jw.WriteStartObjectAsync("employer");
                            // software is a fixed product name followed by the version of the
                            // executing assembly.
                            await jw.WritePropertyNameAndValueAsync("software", string.Format("BrightPay {0}", Assembly.GetExecutingAssembly().GetName().Version));
                            await jw.WritePropertyNameAndValueAsync("taxYear", int.Parse("2026"));
                            await jw.WritePropertyNameAndValueAsync("id", context.Employer.Guid);
                            await jw.WritePropertyNameAndValueAsync("name", context.Employer.Name);
                            await jw.WritePropertyNameAndValueAsync("regNo", context.Employer.EmployerRegistrationNumber);
                            // runReference reuses the id from GetId. It therefore equals the
                            // small-benefit or remote-working expense id and is the prefix of each
                            // travel and subsistence id; for a type GetId does not recognise, it
                            // is null.
                            await jw.WritePropertyNameAndValueAsync("runReference", GetId(expense));
                            await jw.WritePropertyNameAndValueAsync("paymentDate", paymentDate);
                            // In this overload the employees array always holds exactly one
                            // employee: the one the item belongs to.
                            await jw.WriteStartArrayAsync("employees");
                                await jw.WriteStartObjectAsync();
                                    await jw.WritePropertyNameAndValueAsync("id", employee.Guid);
                                    await jw.WritePropertyNameAndValueAsync("employmentID", employee.EmploymentId);
                                    // employerReference falls back to the employee Guid when
                                    // Reference is null or empty, so the field is always present.
                                    if (!string.IsNullOrEmpty(employee.Reference))
                                        await jw.WritePropertyNameAndValueAsync("employerReference", employee.Reference);
                                    else
                                        await jw.WritePropertyNameAndValueAsync("employerReference", employee.Guid);
                                    // Optional fields such as ppsn, worksNo, dob, the address
                                    // lines, county and eircode are left out entirely rather than
                                    // written as null or empty.
                                    if (employee.HasPpsNumber)
                                        await jw.WritePropertyNameAndValueAsync("ppsn", employee.PpsNumber);
                                    if (!string.IsNullOrEmpty(employee.WorksNumber))
                                        await jw.WritePropertyNameAndValueAsync("worksNo", employee.WorksNumber);
                                    await jw.WritePropertyNameAndValueAsync("forename", employee.Name);
                                    await jw.WritePropertyNameAndValueAsync("surname", employee.Surname);
                                    if (employee.DateOfBirth.HasValue)
                                        await jw.WritePropertyNameAndValueAsync("dob", employee.DateOfBirth.Value);
                                    if (!string.IsNullOrEmpty(employee.AddressLine1))
                                        await jw.WritePropertyNameAndValueAsync("addressLine1", employee.AddressLine1);
                                    if (!string.IsNullOrEmpty(employee.AddressLine2))
                                        await jw.WritePropertyNameAndValueAsync("addressLine2", employee.AddressLine2);
                                    if (!string.IsNullOrEmpty(employee.AddressLine3))
                                        await jw.WritePropertyNameAndValueAsync("addressLine3", employee.AddressLine3);
                                    if (!string.IsNullOrEmpty(employee.AddressLine4))
                                        await jw.WritePropertyNameAndValueAsync("addressLine4", employee.AddressLine4);
                                    // county is written as the enum member's name from ToString,
                                    // while country goes through EnumUtilities.GetDescription.
                                    if (employee.County.HasValue)
                                        await jw.WritePropertyNameAndValueAsync("county", employee.County.Value.ToString());
                                    if (!string.IsNullOrEmpty(employee.Eircode))
                                        await jw.WritePropertyNameAndValueAsync("eircode", employee.Eircode);
                                    await jw.WritePropertyNameAndValueAsync("country", EnumUtilities.GetDescription(employee.Country));

                                    await jw.WriteStartArrayAsync("expenses");
                                        // The else-if order decides the category, so an item that
                                        // passes the small-benefit test is never checked against
                                        // the later types. A OneOffBenefitableItem without the
                                        // exemption, or an item of none of the three types, leaves
                                        // the expenses array empty.
                                        if (expense is OneOffBenefitableItem && ((OneOffBenefitableItem) expense).HasSmallBenefitExemption)
                                        {
                                            await jw.WriteStartObjectAsync();
                                                await jw.WritePropertyNameAndValueAsync("id", GetId(expense));
                                                await jw.WritePropertyNameAndValueAsync("category", "SMALL_BENEFITS_EXEMPTION");
                                                // amount is a string with two decimals from the F02
                                                // format; for example, a Value of 12.5 becomes
                                                // "12.50".
                                                await jw.WritePropertyNameAndValueAsync("amount", expense.Value.ToString("F02"));
                                            await jw.WriteEndObjectAsync();
                                        }
                                        else if (expense is RemoteWorkingAllowance)
                                        {
                                            var remoteWorkingAllowance = (RemoteWorkingAllowance)expense;

                                            await jw.WriteStartObjectAsync();
                                                await jw.WritePropertyNameAndValueAsync("id", GetId(expense));
                                                await jw.WritePropertyNameAndValueAsync("category", "REMOTE_WORKING_DAILY_ALLOWANCE");
                                                await jw.WritePropertyNameAndValueAsync("amount", expense.Value.ToString("F02"));
                                                await jw.WritePropertyNameAndValueAsync("days", (int)remoteWorkingAllowance.NumberOfDays);
                                            await jw.WriteEndObjectAsync();
                                        }
                                        else if (expense is TravelAndSubsistenceExpense)
                                        {
                                            var travelAndSubsistenceExpense = (TravelAndSubsistenceExpense)expense;

                                            // Each travel and subsistence component becomes its
                                            // own entry, and a component equal to zero is left
                                            // out. One item can therefore yield anywhere from none
                                            // to seven entries.
                                            if (travelAndSubsistenceExpense.TravelVouched != 0)
                                            {
                                                await jw.WriteStartObjectAsync();
                                                    // Each id appends a per-component suffix to the item
                                                    // id. An item with Id 42 gives "BPI-TAS-42-TV" here
                                                    // and "BPI-TAS-42-SU" for unvouched subsistence, so
                                                    // every entry stays distinct within the item.
                                                    await jw.WritePropertyNameAndValueAsync("id", GetId(expense) + "-TV");
                                                    await jw.WritePropertyNameAndValueAsync("category", "TRAVEL_AND_SUBSISTENCE");
                                                    await jw.WritePropertyNameAndValueAsync("subcategory", "TRAVEL_VOUCHED");
                                                    await jw.WritePropertyNameAndValueAsync("amount", travelAndSubsistenceExpense.TravelVouched.ToString("F02"));
                                                await jw.WriteEndObjectAsync();
                                            }

                                            if (travelAndSubsistenceExpense.TravelUnvouched != 0)
                                            {
                                                await jw.WriteStartObjectAsync();
                                                    await jw.WritePropertyNameAndValueAsync("id", GetId(expense) + "-TU");
                                                    await jw.WritePropertyNameAndValueAsync("category", "TRAVEL_AND_SUBSISTENCE");
                                                    await jw.WritePropertyNameAndValueAsync("subcategory", "TRAVEL_UNVOUCHED");
                                                    await jw.WritePropertyNameAndValueAsync("amount", travelAndSubsistenceExpense.TravelUnvouched.ToString("F02"));
                                                await jw.WriteEndObjectAsync();
                                            }

                                            if (travelAndSubsistenceExpense.SubsistenceVouched != 0)
                                            {
                                                await jw.WriteStartObjectAsync();
                                                    await jw.WritePropertyNameAndValueAsync("id", GetId(expense) + "-SV");
                                                    await jw.WritePropertyNameAndValueAsync("category", "TRAVEL_AND_SUBSISTENCE");
                                                    await jw.WritePropertyNameAndValueAsync("subcategory", "SUBSISTENCE_VOUCHED");
                                                    await jw.WritePropertyNameAndValueAsync("amount", travelAndSubsistenceExpense.SubsistenceVouched.ToString("F02"));
                                                await jw.WriteEndObjectAsync();
                                            }

                                            if (travelAndSubsistenceExpense.SubsistenceUnvouched != 0)
                                            {
                                                await jw.WriteStartObjectAsync();
                                                    await jw.WritePropertyNameAndValueAsync("id", GetId(expense) + "-SU");
                                                    await jw.WritePropertyNameAndValueAsync("category", "TRAVEL_AND_SUBSISTENCE");
                                                    await jw.WritePropertyNameAndValueAsync("subcategory", "SUBSISTENCE_UNVOUCHED");
                                                    await jw.WritePropertyNameAndValueAsync("amount", travelAndSubsistenceExpense.SubsistenceUnvouched.ToString("F02"));
                                                await jw.WriteEndObjectAsync();
                                            }

                                            if (travelAndSubsistenceExpense.SiteBasedEmployeeCosts != 0)
                                            {
                                                await jw.WriteStartObjectAsync();
                                                    await jw.WritePropertyNameAndValueAsync("id", GetId(expense) + "-SBE");
                                                    await jw.WritePropertyNameAndValueAsync("category", "TRAVEL_AND_SUBSISTENCE");
                                                    await jw.WritePropertyNameAndValueAsync("subcategory", "SITE_BASED_EMPLOYEES");
                                                    await jw.WritePropertyNameAndValueAsync("amount", travelAndSubsistenceExpense.SiteBasedEmployeeCosts.ToString("F02"));
                                                await jw.WriteEndObjectAsync();
                                            }

                                            if (travelAndSubsistenceExpense.EmergencyTravel != 0)
                                            {
                                                await jw.WriteStartObjectAsync();
                                                    await jw.WritePropertyNameAndValueAsync("id", GetId(expense) + "-ET");
                                                    await jw.WritePropertyNameAndValueAsync("category", "TRAVEL_AND_SUBSISTENCE");
                                                    await jw.WritePropertyNameAndValueAsync("subcategory", "EMERGENCY_TRAVEL");
                                                    await jw.WritePropertyNameAndValueAsync("amount", travelAndSubsistenceExpense.EmergencyTravel.ToString("F02"));
                                                await jw.WriteEndObjectAsync();
                                            }

                                            if (travelAndSubsistenceExpense.EatingOnSite != 0)
                                            {
                                                await jw.WriteStartObjectAsync();
                                                    await jw.WritePropertyNameAndValueAsync("id", GetId(expense) + "-EOS");
                                                    await jw.WritePropertyNameAndValueAsync("category", "TRAVEL_AND_SUBSISTENCE");
                                                    await jw.WritePropertyNameAndValueAsync("subcategory", "EATING_ON_SITE");
                                                    await jw.WritePropertyNameAndValueAsync("amount", travelAndSubsistenceExpense.EatingOnSite.ToString("F02"));
                                                await jw.WriteEndObjectAsync();
                                            }
                                        }
                                    await jw.WriteEndArrayAsync();
                                await jw.WriteEndObjectAsync();
                            await jw.WriteEndArrayAsync();
                        await jw.WriteEndObjectAsync();
                    await jw.WriteEndObjectAsync();
                }

                // Read only after the JSON writer's using block has ended, so disposing the writer
                // has flushed all output into the StringWriter.
                RequestJson = sw.ToString();
            }

            // Set back to Idle only after RequestJson is stored, so Idle here means the body is
            // ready to send.
            if (submission != null)
                submission.Status = BexSubmissionStatus.Idle;
        }

        /// <summary>
        /// Writes one request for several items that share a payment date: one employee object per
        /// distinct employee, each holding at most one entry per category or subcategory, summed
        /// over that employee's items. Unlike the single-item overload, it writes no runReference,
        /// and its ids come from the payment date rather than from item ids.
        /// </summary>
        public async Task Populate(Entities context, List<ISubmittableBenefitableItem> expenses, BexSubmission submission)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            if (expenses == null)
                throw new ArgumentNullException("expenses");

            // An empty list is rejected here, since no payment date could be taken from it.
            if (expenses.Count == 0)
                throw new ArgumentException("List of expenses must not be empty.", "expenses");

            if (submission != null)
                submission.Status = BexSubmissionStatus.Populating;

            // Distinct compares whole DateTime values, so two items on the same day but with
            // different times count as two dates and the list is rejected.
            var paymentDates = expenses.Select(e => e.Date).Distinct().ToList();

            // Exactly one distinct date is required, because the single paymentDate property and
            // all the date-based ids below depend on it.
            if (paymentDates.Count != 1)
                throw new ArgumentException("List of expenses must not have varying payment dates. (Each submission requires a unique date.)", "expenses");

            var paymentDate = paymentDates.Single();

            // Stored before writing, so ProcessResponse later marks every item in the batch,
            // including any whose type adds no entry to the JSON.
            _expenses = expenses;

            using (var sw = new StringWriter())
            {
                using (var jw = new JsonTextWriter(sw))
                {
                    jw.DateFormatString = "yyyy-MM-dd";

                    await jw.WriteStartObjectAsync();
                    await jw.WriteStartObjectAsync("employer");
                    await jw.WritePropertyNameAndValueAsync("software", string.Format("BrightPay {0}", Assembly.GetExecutingAssembly().GetName().Version));
                    await jw.WritePropertyNameAndValueAsync("taxYear", int.Parse("2026"));
                    await jw.WritePropertyNameAndValueAsync("id", context.Employer.Guid);
                    await jw.WritePropertyNameAndValueAsync("name", context.Employer.Name);
                    await jw.WritePropertyNameAndValueAsync("regNo", context.Employer.EmployerRegistrationNumber);
                    await jw.WritePropertyNameAndValueAsync("paymentDate", paymentDate);
                    await jw.WriteStartArrayAsync("employees");
                    // Employees are told apart by whatever equality Employee defines, and the
                    // Where below uses the same Equals, so every item lands under exactly one
                    // employee object.
                    foreach (var employee in expenses.Select(e => e.Employee).Distinct().ToList())
                    {
                        // This employee's items, filtered again by each category block below.
                        var employeeExpenses = expenses.Where(e => Equals(e.Employee, employee)).ToList();

                        await jw.WriteStartObjectAsync();
                        await jw.WritePropertyNameAndValueAsync("id", employee.Guid);
                        await jw.WritePropertyNameAndValueAsync("employmentID", employee.EmploymentId);
                        if (!string.IsNullOrEmpty(employee.Reference))
                            await jw.WritePropertyNameAndValueAsync("employerReference", employee.Reference);
                        else
                            await jw.WritePropertyNameAndValueAsync("employerReference", employee.Guid);
                        if (employee.HasPpsNumber)
                            await jw.WritePropertyNameAndValueAsync("ppsn", employee.PpsNumber);
                        if (!string.IsNullOrEmpty(employee.WorksNumber))
                            await jw.WritePropertyNameAndValueAsync("worksNo", employee.WorksNumber);
                        await jw.WritePropertyNameAndValueAsync("forename", employee.Name);
                        await jw.WritePropertyNameAndValueAsync("surname", employee.Surname);
                        if (employee.DateOfBirth.HasValue)
                            await jw.WritePropertyNameAndValueAsync("dob", employee.DateOfBirth.Value);
                        if (!string.IsNullOrEmpty(employee.AddressLine1))
                            await jw.WritePropertyNameAndValueAsync("addressLine1", employee.AddressLine1);
                        if (!string.IsNullOrEmpty(employee.AddressLine2))
                            await jw.WritePropertyNameAndValueAsync("addressLine2", employee.AddressLine2);
                        if (!string.IsNullOrEmpty(employee.AddressLine3))
                            await jw.WritePropertyNameAndValueAsync("addressLine3", employee.AddressLine3);
                        if (!string.IsNullOrEmpty(employee.AddressLine4))
                            await jw.WritePropertyNameAndValueAsync("addressLine4", employee.AddressLine4);
                        if (employee.County.HasValue)
                            await jw.WritePropertyNameAndValueAsync("county", employee.County.Value.ToString());
                        if (!string.IsNullOrEmpty(employee.Eircode))
                            await jw.WritePropertyNameAndValueAsync("eircode", employee.Eircode);
                        await jw.WritePropertyNameAndValueAsync("country", EnumUtilities.GetDescription(employee.Country));

                        // Categories are written in a fixed order: small benefits, remote working,
                        // then the travel and subsistence subcategories. A category with no
                        // matching items is skipped, and a travel and subsistence subcategory is
                        // also skipped when its total is zero, so the array can end up empty.
                        await jw.WriteStartArrayAsync("expenses");
                        // Only exempt one-off items count here; a OneOffBenefitableItem without
                        // the exemption adds nothing to the JSON. Because values are summed, two
                        // exempt items of 100 and 150 give one entry with amount "250.00".
                        var smallBenefitExpenses = employeeExpenses.OfType<OneOffBenefitableItem>().Where(e => e.HasSmallBenefitExemption).ToList();
                        if (smallBenefitExpenses.Count > 0)
                        {
                            await jw.WriteStartObjectAsync();
                            // The id is the payment date as eight yyyyMMdd digits followed by a
                            // literal suffix. The suffix letters used in this method (S, B, R, W,
                            // A, T, U, V, E and O) are not DateTime format specifiers, so they
                            // pass through unchanged. A new suffix containing letters such as d,
                            // M, y, H, m, s, f or t would be replaced by parts of the date. Since
                            // the id depends only on the date and category, the same id appears
                            // under every employee in the batch.
                            await jw.WritePropertyNameAndValueAsync("id", paymentDate.ToString("yyyyMMdd-SB"));
                            await jw.WritePropertyNameAndValueAsync("category", "SMALL_BENEFITS_EXEMPTION");
                            await jw.WritePropertyNameAndValueAsync("amount", smallBenefitExpenses.Sum(e => ((ISubmittableBenefitableItem)e).Value).ToString("F02"));
                            await jw.WriteEndObjectAsync();
                        }

                        var remoteWorkingAllowances = employeeExpenses.OfType<RemoteWorkingAllowance>().ToList();
                        if (remoteWorkingAllowances.Count > 0)
                        {
                            await jw.WriteStartObjectAsync();
                            await jw.WritePropertyNameAndValueAsync("id", paymentDate.ToString("yyyyMMdd-RWA"));
                            await jw.WritePropertyNameAndValueAsync("category", "REMOTE_WORKING_DAILY_ALLOWANCE");
                            await jw.WritePropertyNameAndValueAsync("amount", remoteWorkingAllowances.Sum(e => ((ISubmittableBenefitableItem)e).Value).ToString("F02"));
                            // days is the total NumberOfDays across this employee's allowances,
                            // cast to int after summing.
                            await jw.WritePropertyNameAndValueAsync("days", (int)remoteWorkingAllowances.Sum(e => e.NumberOfDays));
                            await jw.WriteEndObjectAsync();
                        }

                        var travelAndSubsistenceExpenses = employeeExpenses.OfType<TravelAndSubsistenceExpense>().ToList();
                        if (travelAndSubsistenceExpenses.Count > 0)
                        {
                            // Each component is summed across the employee's travel and
                            // subsistence items and written only if the total is non-zero.
                            // TravelVouched values of 10 and 15.5 give one entry of "25.50", while
                            // 10 and -10 cancel out and write nothing.
                            var travelVouched = travelAndSubsistenceExpenses.Sum(e => e.TravelVouched);
                            if (travelVouched != 0)
                            {
                                await jw.WriteStartObjectAsync();
                                await jw.WritePropertyNameAndValueAsync("id", paymentDate.ToString("yyyyMMdd-TAS-TV"));
                                await jw.WritePropertyNameAndValueAsync("category", "TRAVEL_AND_SUBSISTENCE");
                                await jw.WritePropertyNameAndValueAsync("subcategory", "TRAVEL_VOUCHED");
                                await jw.WritePropertyNameAndValueAsync("amount", travelVouched.ToString("F02"));
                                await jw.WriteEndObjectAsync();
                            }

                            var travelUnvouched = travelAndSubsistenceExpenses.Sum(e => e.TravelUnvouched);
                            if (travelUnvouched != 0)
                            {
                                await jw.WriteStartObjectAsync();
                                await jw.WritePropertyNameAndValueAsync("id", paymentDate.ToString("yyyyMMdd-TAS-TU"));
                                await jw.WritePropertyNameAndValueAsync("category", "TRAVEL_AND_SUBSISTENCE");
                                await jw.WritePropertyNameAndValueAsync("subcategory", "TRAVEL_UNVOUCHED");
                                await jw.WritePropertyNameAndValueAsync("amount", travelUnvouched.ToString("F02"));
                                await jw.WriteEndObjectAsync();
                            }

                            var subsistenceVouched = travelAndSubsistenceExpenses.Sum(e => e.SubsistenceVouched);
                            if (subsistenceVouched != 0)
                            {
                                await jw.WriteStartObjectAsync();
                                await jw.WritePropertyNameAndValueAsync("id", paymentDate.ToString("yyyyMMdd-TAS-SV"));
                                await jw.WritePropertyNameAndValueAsync("category", "TRAVEL_AND_SUBSISTENCE");
                                await jw.WritePropertyNameAndValueAsync("subcategory", "SUBSISTENCE_VOUCHED");
                                await jw.WritePropertyNameAndValueAsync("amount", subsistenceVouched.ToString("F02"));
                                await jw.WriteEndObjectAsync();
                            }

                            var subsistenceUnvouched = travelAndSubsistenceExpenses.Sum(e => e.SubsistenceUnvouched);
                            if (subsistenceUnvouched != 0)
                            {
                                await jw.WriteStartObjectAsync();
                                await jw.WritePropertyNameAndValueAsync("id", paymentDate.ToString("yyyyMMdd-TAS-SU"));
                                await jw.WritePropertyNameAndValueAsync("category", "TRAVEL_AND_SUBSISTENCE");
                                await jw.WritePropertyNameAndValueAsync("subcategory", "SUBSISTENCE_UNVOUCHED");
                                await jw.WritePropertyNameAndValueAsync("amount", subsistenceUnvouched.ToString("F02"));
                                await jw.WriteEndObjectAsync();
                            }

                            var siteBasedEmployeeCosts = travelAndSubsistenceExpenses.Sum(e => e.SiteBasedEmployeeCosts);
                            if (siteBasedEmployeeCosts != 0)
                            {
                                await jw.WriteStartObjectAsync();
                                await jw.WritePropertyNameAndValueAsync("id", paymentDate.ToString("yyyyMMdd-TAS-SBE"));
                                await jw.WritePropertyNameAndValueAsync("category", "TRAVEL_AND_SUBSISTENCE");
                                await jw.WritePropertyNameAndValueAsync("subcategory", "SITE_BASED_EMPLOYEES");
                                await jw.WritePropertyNameAndValueAsync("amount", siteBasedEmployeeCosts.ToString("F02"));
                                await jw.WriteEndObjectAsync();
                            }

                            var emergencyTravel = travelAndSubsistenceExpenses.Sum(e => e.EmergencyTravel);
                            if (emergencyTravel != 0)
                            {
                                await jw.WriteStartObjectAsync();
                                await jw.WritePropertyNameAndValueAsync("id", paymentDate.ToString("yyyyMMdd-TAS-ET"));
                                await jw.WritePropertyNameAndValueAsync("category", "TRAVEL_AND_SUBSISTENCE");
                                await jw.WritePropertyNameAndValueAsync("subcategory", "EMERGENCY_TRAVEL");
                                await jw.WritePropertyNameAndValueAsync("amount", emergencyTravel.ToString("F02"));
                                await jw.WriteEndObjectAsync();
                            }

                            var eatingOnSite = travelAndSubsistenceExpenses.Sum(e => e.EatingOnSite);
                            if (eatingOnSite != 0)
                            {
                                await jw.WriteStartObjectAsync();
                                await jw.WritePropertyNameAndValueAsync("id", paymentDate.ToString("yyyyMMdd-TAS-EOS"));
                                await jw.WritePropertyNameAndValueAsync("category", "TRAVEL_AND_SUBSISTENCE");
                                await jw.WritePropertyNameAndValueAsync("subcategory", "EATING_ON_SITE");
                                await jw.WritePropertyNameAndValueAsync("amount", eatingOnSite.ToString("F02"));
                                await jw.WriteEndObjectAsync();
                            }
                        }
                        await jw.WriteEndArrayAsync();

                        await jw.WriteEndObjectAsync();
                    }
                    await jw.WriteEndArrayAsync();
                    await jw.WriteEndObjectAsync();
                    await jw.WriteEndObjectAsync();
                }

                RequestJson = sw.ToString();
            }

            if (submission != null)
                submission.Status = BexSubmissionStatus.Idle;
        }

        /// <summary>
        /// Item-based id for the single-item overload: a prefix chosen by type plus expense.Id, for
        /// example "BPI-RWA-7" for a remote working allowance with Id 7. The checks run in the same
        /// order as in the single-item Populate, so both agree on the type; any other item gives
        /// null.
        /// </summary>
        private string GetId(ISubmittableBenefitableItem expense)
        {
            if (expense is OneOffBenefitableItem && ((OneOffBenefitableItem)expense).HasSmallBenefitExemption)
                return string.Format("BPI-SBE-{0}", expense.Id);

            if (expense is RemoteWorkingAllowance)
                return string.Format("BPI-RWA-{0}", expense.Id);

            if (expense is TravelAndSubsistenceExpense)
                return string.Format("BPI-TAS-{0}", expense.Id);

            return null;
        }

        /// <summary>
        /// Makes one submission per item, each with its own BexPayrollSubmission, rather than one
        /// batch request. Items are populated one after another in input order. An empty sequence
        /// gives an empty list, and a null context only throws once the first item is populated.
        /// </summary>
        public static async Task<List<BexSubmission>> GetPayrollSubmissions(Entities context, IEnumerable<ISubmittableBenefitableItem> expenses)
        {
            if (expenses == null)
                throw new ArgumentNullException("expenses");

            var submissions = new List<BexSubmission>();

            foreach (var expense in expenses)
            {
                // Each submission is bound to the synchronization context current at the time of
                // the call, which is null when there is none.
                var submission = new BexSubmission(SynchronizationContext.Current, new BexPayrollSubmission());
                // Passing the submission in lets Populate move its status to Populating and back
                // to Idle.
                await ((BexPayrollSubmission) submission.Source).Populate(context, expense, submission);
                submissions.Add(submission);
            }

            return submissions;
        }

        /// <summary>
        /// Fixed endpoint path, used for both the single-item and the batch payloads.
        /// </summary>
        string IBexSubmissionSource.GetRequestPath()
        {
            return "/Payroll/AddPayroll";
        }

        /// <summary>
        /// Returns whatever the last Populate wrote; before any Populate this is null.
        /// </summary>
        string IBexSubmissionSource.GetRequestContent()
        {
            return RequestJson;
        }

        /// <summary>
        /// Only status 200 counts as success. Any other status returns false and leaves every item
        /// unmarked.
        /// </summary>
        bool IBexSubmissionSource.ProcessResponse(SynchronizationContext syncContext, DateTime dateTimeSent, int statusCode, Dictionary<string, object> headers, string json)
        {
            if (statusCode != 200)
                return false;

            var result = true;

            // The response body is parsed before any marking, so a body that is not valid JSON
            // throws here and no item is marked.
            JsonConvert.DeserializeObject(json);

            // Marking runs through syncContext.Send, which blocks until the delegate has run on
            // that context, so the items are updated there before true is returned.
            syncContext.Send((_) =>
            {
                // One UTC timestamp is taken, so every item in _expenses gets the same sent time.
                var dateTime = DateTime.UtcNow;

                foreach (var expense in _expenses)
                    expense.MarkAsSent(dateTime, BenefitableItemSubmissionMethod.TransferredToBex);
            }, null);

            return result;
        }
    }
}
