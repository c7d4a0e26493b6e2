/*
 * Aecs is an Entity Framework ObjectContext entity that records one submission for a Period. Its
 * request, acknowledgement and response JSON are stored as single-entry zip archives in byte-array
 * columns and read through string properties that decompress on demand. Factory methods set the
 * submission ID and payroll run reference; Populate then fills PayslipAssociations with line item
 * IDs and writes the request JSON, which is either a contribution dataset or a list of line item
 * IDs to delete. Static helpers pick payslips that can be undone or unmarked, and mark payslips as
 * accepted or not accepted by hand. They do this by deleting associations, deleting Aecs rows that
 * are left without associations, and creating a manual Aecs whose IDs are "N/A". OnSaving
 * refreshes the Period's waiting-for-response flag when the context saves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Ionic.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    [Serializable]
    [EdmEntityType(NamespaceName = "BrightPayModel", Name = "Aecs")]
    [DataContract(IsReference = true)]
    public class Aecs : EntityObject, IOnSaving
    {
        /// <summary>
        /// Caches of the decompressed JSON behind RequestJson, AcknowledgementJson and
        /// ResponseJson. They are not entity properties, so only the Compressed* byte arrays are
        /// persisted.
        /// </summary>
        string _requestJson;
        string _acknowledgementJson;
        string _responseJson;

        private long _Id;
        private long _PeriodId;
        private string _SubmissionId;
        private string _PayrollRunReference;
        private string _SoftwareVersion;
        private DateTime? _RequestDateTime;
        private byte[] _CompressedRequestJson;
        private DateTime? _AcknowledgementDateTime;
        private string _AcknowledgementHeaders;
        private byte[] _CompressedAcknowledgementJson;
        private DateTime? _ResponseDateTime;
        private string _ResponseHeaders;
        private byte[] _CompressedResponseJson;
        private bool _IsDeletion;

        public string RequestJson
        {
            get
            {
                // Decompression happens only while the cache is null. Once a value is cached,
                // later reads return it without looking at CompressedRequestJson again.
                if (_requestJson == null)
                {
                    if (CompressedRequestJson == null)
                        return null;

                    // The bytes are a zip archive holding one UTF-8 entry named "RequestJson.zip",
                    // as written by the setter below; the same entry name must be used on both
                    // sides.
                    using (var ms = new MemoryStream(CompressedRequestJson))
                    using (var zip = ZipFile.Read(ms, new ReadOptions { Encoding = Encoding.UTF8 }))
                    {
                        var entry = zip["RequestJson.zip"];

                        using (var ms1 = new MemoryStream())
                        {
                            entry.Extract(ms1);
                            // Extract leaves the stream positioned at its end, so it is rewound
                            // before the reader reads the text.
                            ms1.Seek(0, SeekOrigin.Begin);

                            using (var sr = new StreamReader(ms1, Encoding.UTF8))
                            {
                                _requestJson = sr.ReadToEnd();
                            }
                        }
                    }
                }

                return _requestJson;
            }
            set
            {
                // An empty string is stored as null. Setting "" therefore clears the compressed
                // bytes, and later reads return null rather than "".
                _requestJson = string.IsNullOrEmpty(value) ? null : value;
                if (_requestJson == null)
                {
                    if (CompressedRequestJson != null)
                    {
                        // The notifications use the name of the string property, while the
                        // CompressedRequestJson setter reports its own column change. The branch
                        // is skipped when there are no bytes to clear, so no change is reported.
                        OnPropertyChanging("RequestJson");
                        CompressedRequestJson = null;
                        OnPropertyChanged("RequestJson");
                    }

                    return;
                }

                // Each write builds a new archive in memory and replaces the whole byte array. The
                // column stores the archive bytes, not the raw text.
                using (var zip = new ZipFile())
                using (var ms = new MemoryStream())
                {
                    zip.AddEntry("RequestJson.zip", _requestJson, Encoding.UTF8);
                    zip.Save(ms);

                    OnPropertyChanging("RequestJson");
                    CompressedRequestJson = ms.ToArray();
                    OnPropertyChanged("RequestJson");
                }
            }
        }

        /// <summary>
        /// Marker used as SubmissionId, PayrollRunReference and LineItemId for manual records;
        /// IsManual tests for it.
        /// </summary>
        const string NotApplicableIndicator = "N/A";

        public string AcknowledgementJson
        {
            // Same lazy decompression as RequestJson, using the "AcknowledgementJson.zip" entry of
            // CompressedAcknowledgementJson.
            get
            {
                if (_acknowledgementJson == null)
                {
                    if (CompressedAcknowledgementJson == null)
                        return null;

                    using (var ms = new MemoryStream(CompressedAcknowledgementJson))
                    using (var zip = ZipFile.Read(ms, new ReadOptions { Encoding = Encoding.UTF8 }))
                    {
                        var entry = zip["AcknowledgementJson.zip"];

                        using (var ms1 = new MemoryStream())
                        {
                            entry.Extract(ms1);
                            ms1.Seek(0, SeekOrigin.Begin);

                            using (var sr = new StreamReader(ms1, Encoding.UTF8))
                            {
                                _acknowledgementJson = sr.ReadToEnd();
                            }
                        }
                    }
                }

                return _acknowledgementJson;
            }
            set
            {
                // Same storage rules as RequestJson: empty becomes null and clears the bytes, and
                // anything else is zipped under "AcknowledgementJson.zip".
                _acknowledgementJson = string.IsNullOrEmpty(value) ? null : value;
                if (_acknowledgementJson == null)
                {
                    if (CompressedAcknowledgementJson != null)
                    {
                        OnPropertyChanging("AcknowledgementJson");
                        CompressedAcknowledgementJson = null;
                        OnPropertyChanged("AcknowledgementJson");
                    }

                    return;
                }

                using (var zip = new ZipFile())
                using (var ms = new MemoryStream())
                {
                    zip.AddEntry("AcknowledgementJson.zip", _acknowledgementJson, Encoding.UTF8);
                    zip.Save(ms);

                    OnPropertyChanging("AcknowledgementJson");
                    CompressedAcknowledgementJson = ms.ToArray();
                    OnPropertyChanged("AcknowledgementJson");
                }
            }
        }

        public string ResponseJson
        {
            // Same lazy decompression as RequestJson, using the "ResponseJson.zip" entry of
            // CompressedResponseJson.
            get
            {
                if (_responseJson == null)
                {
                    if (CompressedResponseJson == null)
                        return null;

                    using (var ms = new MemoryStream(CompressedResponseJson))
                    using (var zip = ZipFile.Read(ms, new ReadOptions { Encoding = Encoding.UTF8 }))
                    {
                        var entry = zip["ResponseJson.zip"];

                        using (var ms1 = new MemoryStream())
                        {
                            entry.Extract(ms1);
                            ms1.Seek(0, SeekOrigin.Begin);

                            using (var sr = new StreamReader(ms1, Encoding.UTF8))
                            {
                                _responseJson = sr.ReadToEnd();
                            }
                        }
                    }
                }

                return _responseJson;
            }
            set
            {
                // Same storage rules as RequestJson: empty becomes null and clears the bytes, and
                // anything else is zipped under "ResponseJson.zip".
                _responseJson = string.IsNullOrEmpty(value) ? null : value;
                if (_responseJson == null)
                {
                    if (CompressedResponseJson != null)
                    {
                        OnPropertyChanging("ResponseJson");
                        CompressedResponseJson = null;
                        OnPropertyChanged("ResponseJson");
                    }

                    return;
                }

                using (var zip = new ZipFile())
                using (var ms = new MemoryStream())
                {
                    zip.AddEntry("ResponseJson.zip", _responseJson, Encoding.UTF8);
                    zip.Save(ms);

                    OnPropertyChanging("ResponseJson");
                    CompressedResponseJson = ms.ToArray();
                    OnPropertyChanged("ResponseJson");
                }
            }
        }

        /// <summary>
        /// True only for records from CreateManualAecs, whose SubmissionId is exactly "N/A" by
        /// ordinal comparison.
        /// </summary>
        public bool IsManual => string.Equals(SubmissionId, NotApplicableIndicator, StringComparison.Ordinal);

        /// <summary>
        /// Single generator shared by every CreateAecs call, so IDs created in quick succession do
        /// not come from identically seeded instances.
        /// </summary>
        private static readonly Random Random = new Random();

        /// <summary>
        /// Callers outside this class go through the static factory methods.
        /// </summary>
        private Aecs() { }

        public static Aecs CreateAecs(Period period)
        {
            // Setting Period links the new entity to the period's relationship, so it takes part
            // in that period's context.
            var aecs = new Aecs { Period = period };

            // Puts a random two-digit number (10–99) in front of the whole milliseconds elapsed
            // since a fixed UTC instant, then parses the digits as a long. For example, 42 and
            // 123456789 give "42123456789", which becomes 42123456789, and BitConverter turns it
            // into eight bytes.
            var bytes = BitConverter.GetBytes(long.Parse(Random.Next(10, 100).ToString(CultureInfo.InvariantCulture) + Math.Abs((long)Math.Round((DateTime.UtcNow - DateTimeUtilities.Utc(2018, 9, 28)).TotalMilliseconds)).ToString(CultureInfo.InvariantCulture)));
            // Every zero byte is dropped before ToBase32String, including the empty high-order
            // bytes of a value this size. This shortens the ID, and the result is never "N/A".
            aecs.SubmissionId = bytes.Where(e => e != 0).ToArray().ToBase32String();
            // Derived only from the period, so every Aecs created for the same period shares this
            // reference. Deletion requests and GetUndoablePayslips rely on that match.
            aecs.PayrollRunReference = GetPayrollRunReference(period);
            aecs.SoftwareVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(3);

            return aecs;
        }

        /// <summary>
        /// Manual records carry "N/A" in both IDs, which makes IsManual true. Populate then gives
        /// their associations "N/A" line item IDs and writes no previousLineItemID.
        /// </summary>
        static Aecs CreateManualAecs(Period period)
        {
            return new Aecs { Period = period, SubmissionId = NotApplicableIndicator, PayrollRunReference = NotApplicableIndicator };
        }

        public static Aecs CreateDeletionAecs(Period period)
        {
            // A deletion record gets a fresh submission ID but the period's usual payroll run
            // reference. IsDeletion switches Populate to the line-item-deletion request.
            var deletionAecs = CreateAecs(period);
            deletionAecs.IsDeletion = true;

            return deletionAecs;
        }

        /// <summary>
        /// Used by the manual flows, which have no submission status to update and no per-payslip
        /// settings.
        /// </summary>
        async Task Populate(List<Payslip> payslips)
        {
            await Populate(payslips, null, null);
        }

        public async Task Populate(List<Payslip> payslips, NaersaSubmission submission, Dictionary<Payslip, AecsPayslipAssociationSettings> settingsDictionary, bool isForceCorrection = false)
        {
            // The submission shows Populating while the request is built and goes back to Idle
            // only after the method finishes without throwing.
            if (submission != null)
                submission.Status = NaersaSubmissionStatus.Populating;

            // Detaches any associations from an earlier population, so the list below is rebuilt
            // from the payslips passed in. A deletion record ends up with no associations.
            PayslipAssociations.Clear();

            if (IsDeletion)
            {
                using (var jsonSw = new StringWriter())
                using (var jsonWriter = new JsonTextWriter(jsonSw))
                {
                    // Period and its context must be set, as they are by the factory methods, or
                    // this dereference fails.
                    var employer = Period.Context.Employer;

                    // Makes DateTime values such as fileDate, payDate and exitDate serialize as
                    // date only. That is why aepnDownloadDateTime is formatted to a string by hand
                    // further down.
                    jsonWriter.DateFormatString = "yyyy-MM-dd";

                    await jsonWriter.WriteStartObjectAsync();

                    await jsonWriter.WriteStartObjectAsync("data");
                    await jsonWriter.WritePropertyNameAndValueAsync("requestType", "submission");
                    await jsonWriter.WritePropertyNameAndValueAsync("taxYear", Constants.StartOfPayrollCalendar.Year);
                    await jsonWriter.WritePropertyNameAndValueAsync("employerReg", employer.EmployerRegistrationNumber);
                    await jsonWriter.WritePropertyNameAndValueAsync("payrollRunReference", PayrollRunReference);
                    await jsonWriter.WritePropertyNameAndValueAsync("submissionID", SubmissionId);
                    await jsonWriter.WritePropertyNameAndValueAsync("softwareUsed", "BrightPay");
                    await jsonWriter.WritePropertyNameAndValueAsync("softwareVersion", Assembly.GetExecutingAssembly().GetName().Version.ToString(3));
                    await jsonWriter.WritePropertyNameAndValueAsync("fileDate", DateTime.UtcNow.Date);

                    await jsonWriter.WriteStartObjectAsync("contributionRequestBody");

                    // Lists the line items to remove. An empty payslip list produces an empty
                    // array.
                    await jsonWriter.WriteStartArrayAsync("lineItemIDsToDelete");
                    foreach (var payslip in payslips)
                    {
                        // Only the most recently sent association of each payslip is considered;
                        // associations never sent are ignored.
                        var association = payslip.AecsAssociations.Where(e => e.DateSent.HasValue).OrderByDescending(e => e.DateSent).FirstOrDefault();
                        // A payslip is skipped unless that latest send was accepted, was not
                        // manual, and used this record's payroll run reference. Only items
                        // actually accepted for this run are asked to be deleted.
                        if (association == null || !association.DateAccepted.HasValue || association.Aecs.IsManual || !string.Equals(association.Aecs.PayrollRunReference, PayrollRunReference, StringComparison.Ordinal))
                            continue;

                        await jsonWriter.WriteValueAsync(association.LineItemId);
                    }
                    await jsonWriter.WriteEndArrayAsync();

                    // Closes contributionRequestBody, then data, then the root object, in the
                    // reverse order they were opened.
                    await jsonWriter.WriteEndObjectAsync();

                    await jsonWriter.WriteEndObjectAsync();
                    await jsonWriter.WriteEndObjectAsync();
                
                    // Assigning through RequestJson zips the text into CompressedRequestJson.
                    RequestJson = jsonSw.ToString();
                }
            }
            else
            {   // Full Submission/Correction request
                // Associations are built first, so the dataset loop below writes items in this
                // same order with these line item IDs.
                foreach (var payslip in payslips)
                {
                    if (IsManual)
                        PayslipAssociations.Add(new AecsPayslipAssociation { Payslip = payslip, LineItemId = NotApplicableIndicator });
                    else
                    {
                        AecsPayslipAssociationSettings settings = null;
                        // A missing key leaves settings null, and a null dictionary skips the
                        // lookup entirely. Both cases take the default ID path.
                        settingsDictionary?.TryGetValue(payslip, out settings);

                        string lineItemId;
                        // The default ID is used when there are no settings, the handling is
                        // SkipInclude, or no override is given. Otherwise the override is used
                        // unchanged.
                        if (settings == null || settings.LineItemIdHandling == AecsPayslipAssociationLineItemIdHandling.SkipInclude || string.IsNullOrEmpty(settings.OverridingLineItemId))
                        {
                            // Formats period short name, period number and employee suffix, strips
                            // every character outside letters, digits, '_' and '-', and limits the
                            // result with UpToLength to 50. Example: "W", 12 and "AB 7" give
                            // "W12-AB 7", then "W12-AB7".
                            lineItemId = StringUtilities.UpToLength(StringUtilities.RemoveMatchingPattern(string.Format("{0}{1}-{2}", payslip.Period.Type.ShortName, payslip.Period.Number, payslip.Employee.LineItemIdSuffix), "[^A-Za-z0-9_\\-]"), 50);

                            // && binds tighter than ||, so the last clause applies only when
                            // settings exist, previous-ID handling is ForceInclude, and the forced
                            // previous ID equals this new ID, compared without case.
                            if (payslip.IsForceUniqueLineItemIdOnAecs || isForceCorrection || payslip.AecsStatus == AecsStatus.CorrectionNotSent || 
                                settings != null && settings.PreviousLineItemIdHandling == AecsPayslipAssociationFieldHandling.ForceInclude && string.Equals(settings.OverridingPreviousLineItemId, lineItemId, StringComparison.OrdinalIgnoreCase))
                                lineItemId = StringUtilities.UpToLength(lineItemId, 34) + string.Format("-{0:yyyyMMdd-HHmmss}", Period.Context.GetVirtualCurrentDateTime());   // Making the line item ID unique so it will be accepted despite the payslip having identical parameters as the previously sent
                        }
                        else
                            lineItemId = settings.OverridingLineItemId;

                        PayslipAssociations.Add(new AecsPayslipAssociation { Payslip = payslip, LineItemId = lineItemId });
                    }
                }

                // A second writer pass builds the dataset from the associations created above.
                using (var jsonSw = new StringWriter())
                using (var jsonWriter = new JsonTextWriter(jsonSw))
                {
                    var employer = Period.Context.Employer;

                    jsonWriter.DateFormatString = "yyyy-MM-dd";

                    await jsonWriter.WriteStartObjectAsync();

                    await jsonWriter.WriteStartObjectAsync("data");
                    await jsonWriter.WritePropertyNameAndValueAsync("requestType", "submission");                                       // Static
                    await jsonWriter.WritePropertyNameAndValueAsync("taxYear", Constants.StartOfPayrollCalendar.Year);
                    await jsonWriter.WritePropertyNameAndValueAsync("employerReg", employer.EmployerRegistrationNumber);
                    await jsonWriter.WritePropertyNameAndValueAsync("payrollRunReference", PayrollRunReference);
                    await jsonWriter.WritePropertyNameAndValueAsync("submissionID", SubmissionId);
                    await jsonWriter.WritePropertyNameAndValueAsync("softwareUsed", "BrightPay");                                       // Static
                    await jsonWriter.WritePropertyNameAndValueAsync("softwareVersion", Assembly.GetExecutingAssembly().GetName().Version.ToString(3));
                    await jsonWriter.WritePropertyNameAndValueAsync("fileDate", DateTime.UtcNow.Date);

                    await jsonWriter.WriteStartObjectAsync("contributionRequestBody");

                    await jsonWriter.WriteStartArrayAsync("contributionDataset");

                    // One dataset object is written per association. A manual record writes "N/A"
                    // as every lineItemID.
                    foreach (var association in PayslipAssociations)
                    {
                        var payslip = association.Payslip;
                        // Pay and contribution totals below are summed over this payslip and the
                        // payslips returned with it here, not just the one payslip.
                        var allPayslips = payslip.GetThisAndPrePaidPayslips().ToList();
                        var aepn = payslip.GetAepn();

                        AecsPayslipAssociationSettings nullablePayslipAssociationSettings = null;
                        settingsDictionary?.TryGetValue(payslip, out nullablePayslipAssociationSettings);

                        await jsonWriter.WriteStartObjectAsync();

                        await jsonWriter.WritePropertyNameAndValueAsync("lineItemID", association.LineItemId);
                        if (!IsManual)
                        {
                            // Settings that name any previous-ID handling other than SkipInclude,
                            // or ForceInclude without an override, take this branch. It writes a
                            // previous ID only for ForceInclude with an override, so any other
                            // handling value writes no previousLineItemID.
                            if (nullablePayslipAssociationSettings != null && nullablePayslipAssociationSettings.PreviousLineItemIdHandling != AecsPayslipAssociationFieldHandling.SkipInclude && (nullablePayslipAssociationSettings.PreviousLineItemIdHandling != AecsPayslipAssociationFieldHandling.ForceInclude || !string.IsNullOrEmpty(nullablePayslipAssociationSettings.OverridingPreviousLineItemId)))
                            {
                                if (nullablePayslipAssociationSettings.PreviousLineItemIdHandling == AecsPayslipAssociationFieldHandling.ForceInclude && !string.IsNullOrEmpty(nullablePayslipAssociationSettings.OverridingPreviousLineItemId))
                                    await jsonWriter.WritePropertyNameAndValueAsync("previousLineItemID", nullablePayslipAssociationSettings.OverridingPreviousLineItemId);
                            }
                            else
                            {
                                // Without an overriding setting, a previous ID is written only for
                                // a forced correction or a payslip whose status is
                                // CorrectionNotSent.
                                if (isForceCorrection || payslip.AecsStatus == AecsStatus.CorrectionNotSent)
                                {
                                    // The newest association that was both sent and accepted is
                                    // picked. The association just added has no DateSent, so it is
                                    // not among them.
                                    var previousAssociation = payslip.AecsAssociations.Where(e => e.DateSent.HasValue && e.DateAccepted.HasValue).OrderByDescending(e => e.DateSent).FirstOrDefault();
                                    // Manual and deletion records never supply a previous line
                                    // item ID.
                                    if (previousAssociation != null && !previousAssociation.Aecs.IsManual && !previousAssociation.Aecs.IsDeletion)
                                        await jsonWriter.WritePropertyNameAndValueAsync("previousLineItemID", previousAssociation.LineItemId);
                                }
                            }
                        }
                        await jsonWriter.WritePropertyNameAndValueAsync("employeePPSN", payslip.Employee.PpsNumber);
                        await jsonWriter.WritePropertyNameAndValueAsync("employmentID", payslip.Employee.EmploymentId);
                        await jsonWriter.WritePropertyNameAndValueAsync("employeeFirstName", payslip.Employee.Name);
                        await jsonWriter.WritePropertyNameAndValueAsync("employeeFamilyName", payslip.Employee.Surname);
                        await jsonWriter.WritePropertyNameAndValueAsync("aepnNumber", aepn.Number);
                        // Pre-formatted so the time of day survives the date-only DateFormatString
                        // set on the writer.
                        await jsonWriter.WritePropertyNameAndValueAsync("aepnDownloadDateTime", aepn.AepnResult.DownloadDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                        // PayDate must have a value here; .Value throws on a payslip without one.
                        await jsonWriter.WritePropertyNameAndValueAsync("payDate", payslip.PayDate.Value);
                        // Maps Week, Fortnight, FourWeek and Month to their labels; any other
                        // period type is sent as "Other".
                        await jsonWriter.WritePropertyNameAndValueAsync("frequency", Period.Type.Id == PeriodTypeId.Week ? "Weekly" : Period.Type.Id == PeriodTypeId.Fortnight ? "Fortnightly" : Period.Type.Id == PeriodTypeId.FourWeek ? "Four-Weekly" : Period.Type.Id == PeriodTypeId.Month ? "Monthly" : "Other");
                        await jsonWriter.WritePropertyNameAndValueAsync("grossPay", allPayslips.Sum(e => e.AeablePay));
                        await jsonWriter.WritePropertyNameAndValueAsync("erContribution", allPayslips.Sum(e => e.AeEmployerContribution));
                        await jsonWriter.WritePropertyNameAndValueAsync("eeContribution", allPayslips.Sum(e => e.AeEmployeeContribution));
                        // exitDate is written only for a payslip marked as a leaver whose employee
                        // also has a leave date.
                        if (payslip.IsLeaver && payslip.Employee.LeaveDate != null)
                            await jsonWriter.WritePropertyNameAndValueAsync("exitDate", payslip.Employee.LeaveDate.Value);

                        await jsonWriter.WriteEndObjectAsync();
                    }

                    await jsonWriter.WriteEndArrayAsync();

                    await jsonWriter.WriteEndObjectAsync();

                    await jsonWriter.WriteEndObjectAsync();
                    await jsonWriter.WriteEndObjectAsync();
                    
                    // As in the deletion branch, assigning RequestJson stores the zipped bytes.
                    RequestJson = jsonSw.ToString();
                }
            }

            if (submission != null)
                submission.Status = NaersaSubmissionStatus.Idle;
        }

        /// <summary>
        /// Reads back the IDs written by a deletion Populate by parsing the stored request JSON.
        /// </summary>
        public List<string> GetLineItemIdsToDelete()
        {
            // A normal submission, or a deletion record that was never populated, yields an empty
            // list rather than null.
            if (!IsDeletion || CompressedRequestJson == null)
                return new List<string>();

            var data = JObject.Parse(RequestJson);

            // The null-conditional chain turns a missing data, contributionRequestBody or
            // lineItemIDsToDelete node into null, and that case also returns an empty list.
            var isIdsArray = data["data"]?["contributionRequestBody"]?["lineItemIDsToDelete"];
            var lineItemIdsToDelete = isIdsArray?.Select(e => e.ToString()).ToList();

            return lineItemIdsToDelete ?? new List<string>();
        }

        public void Delete()
        {
            // The period is captured first because the Period navigation may no longer resolve
            // once this entity has been deleted from the context.
            var period = Period;
            // ToList copies the collection because each DeleteObject removes the association from
            // it during the loop.
            foreach (var association in PayslipAssociations.ToList())
                period.Context.DeleteObject(association);
            period.Context.DeleteObject(this);
            // Recomputes the period's waiting flag now that this record no longer counts.
            period.UpdateIsAecsWaitingForResponse();
        }

        /// <summary>
        /// Save hook from IOnSaving. It keeps the period's waiting flag in step with every saved
        /// change to a record that still has a Period.
        /// </summary>
        public void OnSaving(Entities entities, ObjectStateEntry entry)
        {
            if (Period == null)
                return;

            Period.UpdateIsAecsWaitingForResponse();
        }

        public bool IsWaitingForResponse()
        {
            // True while an acknowledgement has arrived but no response has yet. A manual record
            // sets ResponseDateTime and never AcknowledgementDateTime, so it never counts as
            // waiting.
            return AcknowledgementDateTime.HasValue && !ResponseDateTime.HasValue;
        }

        internal static string GetPayrollRunReference(Period period)
        {
            // Example: a period type named "Week", number 5 and suffix "X" give "BP-Week-5-X". A
            // blank suffix formats null as nothing and gives "BP-Week-5".
            return string.Format("BP-{0}-{1}{2}", period.Type.Name, period.Number, !string.IsNullOrWhiteSpace(period.Context.Employer.PayrollRunReferenceSuffix) ? "-" + period.Context.Employer.PayrollRunReferenceSuffix : null);
        }

        /// <summary>
        /// Evaluated lazily, so the period's payslips and associations are read when the caller
        /// enumerates.
        /// </summary>
        public static IEnumerable<Payslip> GetUndoablePayslips(Period period)
        {
            var payrollRunReference = GetPayrollRunReference(period);

            // Only closed payslips whose status is Accepted or CorrectionNotSent are candidates.
            foreach (var payslip in period.Payslips.Where(e => (e.AecsStatus == AecsStatus.Accepted || e.AecsStatus == AecsStatus.CorrectionNotSent) && !e.IsOpen))
            {
                var dateSentPayslipAssociation = payslip.AecsAssociations.Where(e => e.DateSent.HasValue).OrderByDescending(e => e.DateSent).FirstOrDefault();
                // The latest sent association must have been accepted and must not be manual or a
                // deletion. Its payroll run reference must also equal the one this period would
                // use now, so a changed employer suffix excludes earlier submissions.
                if (dateSentPayslipAssociation == null || !dateSentPayslipAssociation.DateAccepted.HasValue || dateSentPayslipAssociation.Aecs.IsManual || dateSentPayslipAssociation.Aecs.IsDeletion || !string.Equals(dateSentPayslipAssociation.Aecs.PayrollRunReference, payrollRunReference, StringComparison.Ordinal))
                    continue;

                yield return payslip;
            }
        }

        public static async Task ManuallyMarkAsAccepted(Entities context, IEnumerable<Employee> employees)
        {
            // The IDs are collected into a list so the Contains calls in the queries below can be
            // translated by Entity Framework.
            var employeeIds = employees.Select(e => e.Id).ToList();

            // Each period holding a closed, not-yet-accepted payslip for one of the employees is
            // handled separately, with only that period's matching payslips.
            foreach (var period in context.Periods.Where(e => e.Payslips.Any(f => !f.IsOpen && f.AecsStatus != AecsStatus.Accepted && employeeIds.Contains(f.EmployeeId))))
                await ManuallyMarkAsAccepted(period, context.Payslips.Where(e => e.PeriodId == period.Id && !e.IsOpen && e.AecsStatus != AecsStatus.Accepted && employeeIds.Contains(e.EmployeeId)));
        }

        public static async Task ManuallyMarkAsAccepted(Period period, IEnumerable<Payslip> payslips)
        {
            // Materialized before the loops, which change AecsStatus, so the set being processed
            // does not shift.
            var pendingPayslips = payslips.Where(e => e.AecsStatus != AecsStatus.Accepted).ToList();

            var orphanedAecss = new List<Aecs>();
            foreach (var payslip in pendingPayslips)
            {
                // Every association not yet accepted is removed, whether unsent, pending or
                // rejected. ToList is needed because DeleteObject changes the collection while it
                // is being walked.
                foreach (var association in payslip.AecsAssociations.Where(e => !e.DateAccepted.HasValue).ToList())
                {
                    // Their Aecs records are kept without duplicates so they can be deleted
                    // afterwards if nothing else refers to them.
                    if (!orphanedAecss.Contains(association.Aecs))
                        orphanedAecss.Add(association.Aecs);

                    period.Context.DeleteObject(association);
                }

                // Only Rejected payslips are reset. They become CorrectionNotSent if an accepted,
                // non-manual association remains, and NotSent otherwise; other statuses are left
                // as they are.
                if (payslip.AecsStatus == AecsStatus.Rejected)
                    payslip.AecsStatus = payslip.AecsAssociations.Any(e => e.DateAccepted != null && !e.Aecs.IsManual) ? AecsStatus.CorrectionNotSent : AecsStatus.NotSent;
            }

            // Aecs records still linked to other payslips are kept; only those left with no
            // associations are deleted.
            foreach (var aecs in orphanedAecss.Where(e => !e.PayslipAssociations.Any()))
                aecs.Delete();

            // With nothing pending, no manual record is created.
            if (pendingPayslips.Count == 0)
                return;

            var now = period.Context.GetVirtualCurrentDateTime();
            // Populate on the manual record gives every payslip an "N/A" line item ID, and then
            // each of those associations is stamped sent and accepted.
            var latestAecs = CreateManualAecs(period);
            await latestAecs.Populate(pendingPayslips);
            // Request and response share one timestamp, and no acknowledgement time is set, so
            // IsWaitingForResponse stays false.
            latestAecs.RequestDateTime = now;
            latestAecs.ResponseDateTime = now;
            foreach (var association in latestAecs.PayslipAssociations)
            {
                association.DateSent = now;
                association.DateAccepted = now;
                association.Payslip.AecsStatus = AecsStatus.Accepted;
                association.Payslip.OnAecsAccepted();
            }
        }

        /// <summary>
        /// Returns the closed, actively enrolled, accepted payslips whose most recent sent and
        /// accepted association belongs to a manual record. These are the ones
        /// ManuallyUnmarkAsAccepted can undo.
        /// </summary>
        public static IEnumerable<Payslip> GetUnmarkableAsAcceptedPayslips(Period period)
        {
            foreach (var payslip in period.Payslips.Where(e => !e.IsOpen && e.AeEnrolmentStatus == AeEnrolmentStatus.Active && e.AecsStatus == AecsStatus.Accepted))
            {
                var manualPayslips = payslip.AecsAssociations.Where(e => e.DateSent.HasValue).OrderByDescending(e => e.DateSent).FirstOrDefault();
                if (manualPayslips == null || !manualPayslips.DateAccepted.HasValue || !manualPayslips.Aecs.IsManual)
                    continue;

                yield return payslip;
            }
        }

        public static async Task ManuallyUnmarkAsAccepted(Period period, IEnumerable<Payslip> payslips)
        {
            // The filtered list is materialized before status changes in the loop, so payslips are
            // not dropped halfway through.
            payslips = payslips.Where(e => e.AecsStatus == AecsStatus.Accepted).ToList();

            var orphanedAecss = new List<Aecs>();
            foreach (var payslip in payslips)
            {
                // Only manual associations are deleted; real submissions stay attached. ToList
                // allows deletion while iterating.
                foreach (var association in payslip.AecsAssociations.ToList())
                {
                    if (!association.Aecs.IsManual)
                        continue;

                    if (!orphanedAecss.Contains(association.Aecs))
                        orphanedAecss.Add(association.Aecs);
                    
                    period.Context.DeleteObject(association);
                }

                // Relies on deleted associations no longer being listed. A payslip with none left
                // returns to NotSent; otherwise the correction check decides its status.
                if (!payslip.AecsAssociations.Any())
                    payslip.AecsStatus = AecsStatus.NotSent;
                else
                    payslip.CheckIfAecsCorrectionIsDue();

                payslip.OnAecsUndone(false);
            }

            // A manual record still shared with payslips that were not unmarked has its request
            // rebuilt from those payslips. A record with no payslips left is deleted.
            foreach (var aecs in orphanedAecss)
            {
                if (aecs.PayslipAssociations.Any())
                    await aecs.Populate(aecs.PayslipAssociations.Select(e => e.Payslip).ToList());
                else
                    aecs.Delete();
            }
        }

        /// <summary>
        /// Entity key. Like the other mapped scalars below, the setter reports a change only when
        /// the value differs, so writing the same value does not mark the entity modified.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Foreign key of the Period relationship.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long PeriodId
        {
            get
            {
                return _PeriodId;
            }
            set
            {
                if (_PeriodId != value)
                {
                    ReportPropertyChanging("PeriodId");
                    _PeriodId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodId");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string SubmissionId
        {
            get
            {
                return _SubmissionId;
            }
            // SetValidValue with true accepts null for this nullable column.
            set
            {
                if (_SubmissionId != value)
                {
                    ReportPropertyChanging("SubmissionId");
                    _SubmissionId = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SubmissionId");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string PayrollRunReference
        {
            get
            {
                return _PayrollRunReference;
            }
            set
            {
                if (_PayrollRunReference != value)
                {
                    ReportPropertyChanging("PayrollRunReference");
                    _PayrollRunReference = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PayrollRunReference");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string SoftwareVersion
        {
            get
            {
                return _SoftwareVersion;
            }
            set
            {
                if (_SoftwareVersion != value)
                {
                    ReportPropertyChanging("SoftwareVersion");
                    _SoftwareVersion = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SoftwareVersion");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? RequestDateTime
        {
            get
            {
                return _RequestDateTime;
            }
            set
            {
                if (_RequestDateTime != value)
                {
                    ReportPropertyChanging("RequestDateTime");
                    _RequestDateTime = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RequestDateTime");
                }
            }
        }

        /// <summary>
        /// Zipped RequestJson. BinaryEquals compares contents, so assigning an identical array
        /// raises no change notification.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public byte[] CompressedRequestJson
        {
            get
            {
                return StructuralObject.GetValidValue(_CompressedRequestJson);
            }
            set
            {
                if (!StructuralObject.BinaryEquals(_CompressedRequestJson, value))
                {
                    ReportPropertyChanging("CompressedRequestJson");
                    _CompressedRequestJson = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CompressedRequestJson");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? AcknowledgementDateTime
        {
            get
            {
                return _AcknowledgementDateTime;
            }
            set
            {
                if (_AcknowledgementDateTime != value)
                {
                    ReportPropertyChanging("AcknowledgementDateTime");
                    _AcknowledgementDateTime = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AcknowledgementDateTime");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string AcknowledgementHeaders
        {
            get
            {
                return _AcknowledgementHeaders;
            }
            set
            {
                if (_AcknowledgementHeaders != value)
                {
                    ReportPropertyChanging("AcknowledgementHeaders");
                    _AcknowledgementHeaders = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AcknowledgementHeaders");
                }
            }
        }

        /// <summary>
        /// Zipped AcknowledgementJson, with the same content comparison as CompressedRequestJson.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public byte[] CompressedAcknowledgementJson
        {
            get
            {
                return StructuralObject.GetValidValue(_CompressedAcknowledgementJson);
            }
            set
            {
                if (!StructuralObject.BinaryEquals(_CompressedAcknowledgementJson, value))
                {
                    ReportPropertyChanging("CompressedAcknowledgementJson");
                    _CompressedAcknowledgementJson = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CompressedAcknowledgementJson");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? ResponseDateTime
        {
            get
            {
                return _ResponseDateTime;
            }
            set
            {
                if (_ResponseDateTime != value)
                {
                    ReportPropertyChanging("ResponseDateTime");
                    _ResponseDateTime = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ResponseDateTime");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ResponseHeaders
        {
            get
            {
                return _ResponseHeaders;
            }
            set
            {
                if (_ResponseHeaders != value)
                {
                    ReportPropertyChanging("ResponseHeaders");
                    _ResponseHeaders = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ResponseHeaders");
                }
            }
        }

        /// <summary>
        /// Zipped ResponseJson, with the same content comparison as CompressedRequestJson.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public byte[] CompressedResponseJson
        {
            get
            {
                return StructuralObject.GetValidValue(_CompressedResponseJson);
            }
            set
            {
                if (!StructuralObject.BinaryEquals(_CompressedResponseJson, value))
                {
                    ReportPropertyChanging("CompressedResponseJson");
                    _CompressedResponseJson = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CompressedResponseJson");
                }
            }
        }

        /// <summary>
        /// Set by CreateDeletionAecs. It selects the deletion request in Populate and is checked by
        /// GetLineItemIdsToDelete and the previous-ID lookups.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsDeletion
        {
            get
            {
                return _IsDeletion;
            }
            set
            {
                if (_IsDeletion != value)
                {
                    ReportPropertyChanging("IsDeletion");
                    _IsDeletion = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeletion");
                }
            }
        }

        /// <summary>
        /// Association rows linking this record to payslips, read through the relationship manager.
        /// Populate clears and refills this collection.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "AecsAecsPayslipAssociation", "AecsPayslipAssociation")]
        public EntityCollection<AecsPayslipAssociation> PayslipAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AecsPayslipAssociation>("BrightPayModel.AecsAecsPayslipAssociation", "AecsPayslipAssociation");
            }
            set
            {
                // A null assignment is ignored, so the collection is never replaced by null.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AecsPayslipAssociation>("BrightPayModel.AecsAecsPayslipAssociation", "AecsPayslipAssociation", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PeriodAecs", "Period")]
        public Period Period
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Period>("BrightPayModel.PeriodAecs", "Period").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Period>("BrightPayModel.PeriodAecs", "Period").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Period> PeriodReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Period>("BrightPayModel.PeriodAecs", "Period");
            }
            set
            {
                // As with PayslipAssociations, a null reference assignment is ignored.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Period>("BrightPayModel.PeriodAecs", "Period", value);
                }
            }
        }
    }
}
