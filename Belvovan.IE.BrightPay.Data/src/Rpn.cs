/*
 * Stores one Rpn record per employee and service response, keeping the response JSON zipped in
 * CompressedResponseJson and exposing it as text through ResponseJson, which unzips on first read
 * and caches the result. RpnResult and NoRpnResult each deserialise that JSON lazily into one of
 * two shapes, and IsNoRpn decides which of them returns a value. CreateFromRosRpnResult and
 * CreateNoRpn turn a service result into a new or reused Rpn: both call GetEmployee to match an
 * Employee by PPS number and employment id among context.Local entities, and call AddObject only
 * while the Rpn is still detached. Recording a real number also removes, through Delete, any "No
 * RPN" rows for that employee issued on or after it, deleting their actions first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Common.EntitySql;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Core.Query.InternalTrees;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations.Model;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using Ionic.Zip;
using Newtonsoft.Json;
using Belvovan.IE.BrightPay.Data.Ros;
using Belvovan.Utilities;
namespace Belvovan.IE.BrightPay.Data {
    /// <summary>
    /// The model attributes bind this class to the BrightPayModel "Rpn" entity type, and
    /// DataContract with IsReference keeps shared references intact when a graph of these entities
    /// is serialised.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="Rpn")]
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [System.Serializable()]
    public class Rpn : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject {
        #region Primitive Properties

        /// <summary>
        /// Entity key; it is the only property marked EntityKeyProperty, so it identifies the row
        /// to the ObjectContext.
        /// </summary>
        private long _Id;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public long Id {
            get {
                return _Id;
            }
            set {
                // Each scalar setter only acts when the value differs, and wraps the assignment in
                // ReportPropertyChanging and ReportPropertyChanged so the context's change
                // tracking records the edit; assigning the same value marks nothing modified.
                if (_Id != value) {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Nullable; CreateFromRosRpnResult treats a row with no EmployeeId as one not yet tied to
        /// an employee and finds it by NewEmployeeIdentifier instead.
        /// </summary>
        private Nullable<long> _EmployeeId;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<long> EmployeeId {
            get {
                return _EmployeeId;
            }
            set {
                if (_EmployeeId != value) {
                    ReportPropertyChanging("EmployeeId");
                    _EmployeeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeId");
                }
            }
        }

        /// <summary>
        /// Set only when no Employee matched, to the PPS number and employment id joined by a
        /// hyphen, so PPS number P and employment id E give "P-E"; lookups compare it
        /// case-insensitively.
        /// </summary>
        private string _NewEmployeeIdentifier;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string NewEmployeeIdentifier {
            get {
                return _NewEmployeeIdentifier;
            }
            set {
                if (_NewEmployeeIdentifier != value) {
                    ReportPropertyChanging("NewEmployeeIdentifier");
                    _NewEmployeeIdentifier = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("NewEmployeeIdentifier");
                }
            }
        }

        /// <summary>
        /// Chooses how ResponseJson is read: true makes NoRpnResult deserialise it as an
        /// EmployeeIdResult, false makes RpnResult deserialise it as an RpnResult.
        /// </summary>
        private bool _IsNoRpn;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public bool IsNoRpn {
            get {
                return _IsNoRpn;
            }
            set {
                if (_IsNoRpn != value) {
                    ReportPropertyChanging("IsNoRpn");
                    _IsNoRpn = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsNoRpn");
                }
            }
        }

        /// <summary>
        /// Non-nullable; "No RPN" rows hold NoRpnNumberString here, and Order pads this text to ten
        /// characters.
        /// </summary>
        private string _Number;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string Number {
            get {
                return _Number;
            }
            set {
                if (_Number != value) {
                    ReportPropertyChanging("Number");
                    // The false argument marks the property non-nullable, so assigning null raises
                    // a constraint exception instead of storing it.
                    _Number = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Number");
                }
            }
        }

        private global::System.DateTime _IssueDate;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime IssueDate {
            get {
                return _IssueDate;
            }
            set {
                if (_IssueDate != value) {
                    ReportPropertyChanging("IssueDate");
                    _IssueDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IssueDate");
                }
            }
        }

        private global::System.DateTime _EffectiveDate;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime EffectiveDate {
            get {
                return _EffectiveDate;
            }
            set {
                if (_EffectiveDate != value) {
                    ReportPropertyChanging("EffectiveDate");
                    _EffectiveDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EffectiveDate");
                }
            }
        }

        private Nullable<global::System.DateTime> _RequestDateTime;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> RequestDateTime {
            get {
                return _RequestDateTime;
            }
            set {
                if (_RequestDateTime != value) {
                    ReportPropertyChanging("RequestDateTime");
                    _RequestDateTime = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RequestDateTime");
                }
            }
        }

        private Nullable<global::System.DateTime> _ResponseDateTime;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> ResponseDateTime {
            get {
                return _ResponseDateTime;
            }
            set {
                if (_ResponseDateTime != value) {
                    ReportPropertyChanging("ResponseDateTime");
                    _ResponseDateTime = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ResponseDateTime");
                }
            }
        }

        private string _ResponseHeaders;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string ResponseHeaders {
            get {
                return _ResponseHeaders;
            }
            set {
                if (_ResponseHeaders != value) {
                    ReportPropertyChanging("ResponseHeaders");
                    _ResponseHeaders = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ResponseHeaders");
                }
            }
        }

        /// <summary>
        /// Holds a zip archive whose single entry is the response JSON; ResponseJson is the only
        /// code here that writes it.
        /// </summary>
        private byte[] _CompressedResponseJson;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public byte[] CompressedResponseJson {
            get {
                return StructuralObject.GetValidValue(_CompressedResponseJson);
            }
            set {
                // BinaryEquals compares the arrays by content, so assigning an equal array does
                // not mark the row modified.
                if (!StructuralObject.BinaryEquals(_CompressedResponseJson, value)) {
                    ReportPropertyChanging("CompressedResponseJson");
                    _CompressedResponseJson = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CompressedResponseJson");
                }
            }
        }

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeRpn", "Employee")]
        public Employee Employee {
            get {
                // Reads and writes the Employee end of the EmployeeRpn relationship through the
                // relationship manager; null means no linked employee is loaded or set.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeRpn", "Employee").Value;
            }
            set {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeRpn", "Employee").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<Employee> EmployeeReference {
            get {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeRpn", "Employee");
            }
            set {
                // A null value is ignored, so this setter can only attach a reference and never
                // clears the existing one.
                if ((value != null)) {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeRpn", "Employee", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "RpnRpnAction", "RpnAction")]
        public EntityCollection<RpnAction> Actions {
            // Actions of this Rpn through the RpnRpnAction relationship; Delete removes every
            // loaded one before the Rpn itself.
            get {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<RpnAction>("BrightPayModel.RpnRpnAction", "RpnAction");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<RpnAction>("BrightPayModel.RpnRpnAction", "RpnAction", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Number stored on rows created by CreateNoRpn; Order compares against it
        /// case-insensitively.
        /// </summary>
        internal const string NoRpnNumberString = "N/A";

        /// <summary>
        /// Cache of the unzipped JSON, filled on the first ResponseJson read or on assignment.
        /// </summary>
        private string _responseJson;

        public string ResponseJson {
            get {
                // With nothing cached and no compressed bytes the property returns null without
                // touching the zip library.
                if (_responseJson == null) {
                    if (CompressedResponseJson == null) return null;
                    using (var memoryStream = new MemoryStream(CompressedResponseJson)) {
                        using (var zipFile = ZipFile.Read(memoryStream, new ReadOptions { Encoding = Encoding.UTF8 })) {
                            // The entry name must match the one AddEntry uses in the setter, or
                            // the lookup finds nothing.
                            var zipEntry = zipFile["ResponseJson.zip"];
                            using (var resultStream = new MemoryStream()) {
                                zipEntry.Extract(resultStream);
                                // Extract leaves the stream position at the end, so it is rewound
                                // before the reader starts.
                                resultStream.Seek(0, SeekOrigin.Begin);
                                using (var streamReader = new StreamReader(resultStream, Encoding.UTF8)) {
                                    _responseJson = streamReader.ReadToEnd();
                                }
                            }
                        }
                    }
                }
                return _responseJson;
            }
            set {
                // An empty string is stored as null, so assigning "" clears the compressed bytes
                // just as null does.
                _responseJson = string.IsNullOrEmpty(value) ? null : value;
                if (_responseJson == null) {
                    // Change events are raised only when there were bytes to clear, so clearing an
                    // already empty response leaves the row unmodified.
                    if (CompressedResponseJson != null) {
                        OnPropertyChanging("ResponseJson");
                        CompressedResponseJson = null;
                        OnPropertyChanged("ResponseJson");
                    }
                    return;
                }
                // Builds a fresh archive in memory with one UTF-8 entry and stores its bytes,
                // replacing any previous archive.
                using (var zipFile = new ZipFile()) {
                    using (var memoryStream = new MemoryStream()) {
                        zipFile.AddEntry("ResponseJson.zip", _responseJson, Encoding.UTF8);
                        zipFile.Save(memoryStream);
                        // These notifications wrap the CompressedResponseJson assignment, which
                        // itself reports the change on the stored column.
                        OnPropertyChanging("ResponseJson");
                        CompressedResponseJson = memoryStream.ToArray();
                        OnPropertyChanged("ResponseJson");
                    }
                }
            }
        }

        public string Order {
            // A sort key: the issue date as eight digits followed by Number left-padded with zeros
            // to ten characters, so Number "1234" adds "0000001234" and NoRpnNumberString adds
            // "0000000000"; a Number longer than ten characters is kept whole.
            get { return IssueDate.ToString("yyyyMMdd") + (string.Equals(Number, NoRpnNumberString, StringComparison.OrdinalIgnoreCase) ? "0000000000" : Number.PadLeft(10, '0')); }
        }

        internal RpnResult RpnResult {
            get {
                // Deserialised once and cached; null on "No RPN" rows or when there is no JSON,
                // and CreateFromRosRpnResult resets the cache after replacing the JSON.
                return _rpnResult ?? (_rpnResult = !IsNoRpn && ResponseJson != null ? JsonConvert.DeserializeObject<RpnResult>(ResponseJson) : null);
            }
        }
        private RpnResult _rpnResult;

        internal EmployeeIdResult NoRpnResult {
            get {
                // Mirror of RpnResult for "No RPN" rows: only when IsNoRpn is true is the JSON
                // read as an EmployeeIdResult, and the result is cached.
                return _noRpnResult ?? (_noRpnResult = IsNoRpn && ResponseJson != null ? JsonConvert.DeserializeObject<EmployeeIdResult>(ResponseJson) : null);
            }
        }
        private EmployeeIdResult _noRpnResult;

        public string GetEmployeeFullName() {
            // Prefers the linked employee's name; without one it joins the given name and surname
            // from the stored RpnResult with a space.
            return Employee != null ? Employee.FullName : RpnResult.Name.Name + " " + RpnResult.Name.Surname;
        }

        internal void Delete() {
            // ToList copies the collection first, because deleting each action changes Actions
            // during the loop; the actions are deleted before the Rpn that owns them.
            foreach (var action in Actions.ToList()) {
                Employee.Context.DeleteObject(action);
            }
            Employee.Context.DeleteObject(this);
        }

        internal static void CreateFromRosRpnResult(Entities context, RpnResult rpnResult, DateTime requestDateTime, DateTime responseDateTime, Dictionary<string, object> responseHeaders) {
            Rpn rpn;
            // A result with no PPS number is skipped and nothing is created.
            if (string.IsNullOrEmpty(rpnResult?.EmployeeId.PpsNumber)) {
                return;
            }
            var employee = GetEmployee(context, rpnResult.EmployeeId, rpnResult.PreviousPpsNumber);

            if (employee != null) {
                // Reuses the row for the same employee whose Number matches case-insensitively, so
                // a repeated response updates that row instead of adding a second one.
                rpn = context.Local<Rpn>().FirstOrDefault(e => e.Employee == employee && string.Equals(e.Number, rpnResult.RpnNumber, StringComparison.OrdinalIgnoreCase)) ?? new Rpn {
                    Employee = employee
                };
            }
            else {
                // With no matching employee the row is keyed by PPS number and employment id and
                // found again among rows that still have no EmployeeId.
                string identifier = rpnResult.EmployeeId.PpsNumber + "-" + rpnResult.EmployeeId.EmploymentId;
                rpn = context.Local<Rpn>().FirstOrDefault(e => !e.EmployeeId.HasValue && e.NewEmployeeIdentifier != null && string.Equals(e.NewEmployeeIdentifier, identifier, StringComparison.OrdinalIgnoreCase)) ?? new Rpn {
                    NewEmployeeIdentifier = identifier
                };
            }

            // These assignments run on reused rows too, so the latest response overwrites dates,
            // headers and JSON.
            rpn.Number = rpnResult.RpnNumber;
            rpn.IssueDate = rpnResult.IssueDate;
            rpn.EffectiveDate = rpnResult.EffectiveDate;
            rpn.RequestDateTime = requestDateTime;
            rpn.ResponseDateTime = responseDateTime;
            rpn.ResponseHeaders = responseHeaders.Serialise(false);
            rpn.ResponseJson = JsonConvert.SerializeObject(rpnResult, new JsonSerializerSettings {
                NullValueHandling = NullValueHandling.Ignore
            });
            // The JSON was just replaced, so the cached RpnResult is dropped and the next read
            // deserialises the new text.
            rpn._rpnResult = null;
            // AddObject runs only while the row is still detached, so a reused row, or one already
            // brought into the context, is not added twice.
            if (rpn.EntityState == EntityState.Detached) {
                context.Rpns.AddObject(rpn);
            }

            // If there is an RPN any "No RPN" for this employee should be deleted.
            if (employee != null) {
                // Only "No RPN" rows issued on or after this number's issue date are removed;
                // older ones stay. ToList snapshots the matches before Delete alters the tracked
                // set.
                foreach (var noRpn in context.Local<Rpn>().Where(e => e.Employee == employee && e.IsNoRpn && e.IssueDate >= rpn.IssueDate).ToList()) {
                    noRpn.Delete();
                }
            }
        }

        internal static void CreateNoRpn(Entities context, EmployeeIdResult employeeIdResult, DateTime issueDate, DateTime requestDateTime, DateTime responseDateTime, Dictionary<string, object> responseHeaders) {
            // No previous PPS number is passed here, so only the current PPS number and employment
            // id are matched.
            var employee = GetEmployee(context, employeeIdResult);

            if (employee == null) {
                return;
            }

            // An existing "No RPN" row for the same employee and issue date is reused unchanged;
            // the initialiser values apply only to a new row.
            var rpn = context.Local<Rpn>().FirstOrDefault(e => e.Employee == employee && e.IsNoRpn && e.IssueDate == issueDate) ?? new Rpn {
                Employee = employee,
                IsNoRpn = true,
                Number = NoRpnNumberString,
                IssueDate = issueDate,
                EffectiveDate = issueDate,
                RequestDateTime = requestDateTime,
                ResponseDateTime = responseDateTime,
                ResponseHeaders = responseHeaders.Serialise(false),
                ResponseJson = JsonConvert.SerializeObject(employeeIdResult, new JsonSerializerSettings {
                    NullValueHandling = NullValueHandling.Ignore
                })
            };
            if (rpn.EntityState == EntityState.Detached) {
                context.Rpns.AddObject(rpn);
            }
        }

        /// <summary>
        /// Looks among employees from context.Local for one matching the PPS number, or the
        /// previous PPS number when one is given, and the employment id when it is not null;
        /// returns null when none match.
        /// </summary>
        private static Employee GetEmployee(Entities context, EmployeeIdResult employeeIdResult, string previousPpsNumber = null) {
            string ppsn = employeeIdResult.PpsNumber;
            string employmentId = employeeIdResult.EmploymentId;
            Employee employee = null;

            // A null employment id matches any employment, so one PPS number shared by several
            // employments can return several employees.
            var matchingEmployees = context.Local<Employee>().Where(e => (string.Equals(e.PpsNumber, ppsn, StringComparison.OrdinalIgnoreCase) || !string.IsNullOrEmpty(previousPpsNumber) && string.Equals(e.PpsNumber, previousPpsNumber, StringComparison.OrdinalIgnoreCase)) && (employmentId == null || string.Equals(e.EmploymentId, employmentId, StringComparison.OrdinalIgnoreCase))).ToList();

            if (matchingEmployees.Count == 1) {
                employee = matchingEmployees[0];
            }
            else if (matchingEmployees.Count > 1) {
                // With several matches the list is filtered again on the PPS number condition
                // alone before another single-match check.
                matchingEmployees = matchingEmployees.Where(e => string.Equals(e.PpsNumber, ppsn, StringComparison.OrdinalIgnoreCase) || !string.IsNullOrEmpty(previousPpsNumber) && string.Equals(e.PpsNumber, previousPpsNumber, StringComparison.OrdinalIgnoreCase)).ToList();
                if (matchingEmployees.Count == 1) {
                    employee = matchingEmployees[0];
                }
            }

            // When several still match, the one with the lowest Id is chosen, so the same input
            // picks the same employee each time.
            if (employee == null && matchingEmployees.Count > 1) {
                employee = matchingEmployees.OrderBy(e => e.Id).FirstOrDefault();
            }

            return employee;
        }
    }
}
