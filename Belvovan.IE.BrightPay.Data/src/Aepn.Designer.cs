namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml.Serialization;
    using Ionic.Zip;
    using Newtonsoft.Json;

    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="Aepn")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Aepn : EntityObject
    {
        #region Private fields

        private string _responseJson;
        private Belvovan.IE.BrightPay.Data.Naersa.AepnResultData _aepnResult;
        
        #endregion
        #region Properties

        public string ResponseJson
        {
            get
            {
                if (this._responseJson == null)
                {
                    if (this.CompressedResponseJson == null)
                    {
                        return null;
                    }

                    using (var ms = new MemoryStream(this.CompressedResponseJson))
                    using (var zip = ZipFile.Read(ms, new ReadOptions { Encoding = Encoding.UTF8 }))
                    {
                        var zipEntry = zip["ResponseJson.zip"];

                        using (var zippedEntryStream = new MemoryStream())
                        {
                            zipEntry.Extract(zippedEntryStream);
                            zippedEntryStream.Seek(0, SeekOrigin.Begin);

                            using (var streamReader = new StreamReader(zippedEntryStream, Encoding.UTF8))
                            {
                                this._responseJson = streamReader.ReadToEnd();
                            }
                        }
                    }
                }

                return this._responseJson;
            }

            set
            {
                this._responseJson = string.IsNullOrEmpty(value) ? null : value;

                if (this._responseJson == null)
                {
                    if (this.CompressedResponseJson != null)
                    {
                        this.OnPropertyChanging("ResponseJson");
                        this.CompressedResponseJson = null;
                        this.OnPropertyChanged("ResponseJson");
                    }
                }
                else
                {
                    using (var zip = new ZipFile())
                    using (var zippedEntryStream = new MemoryStream())
                    {
                        zip.AddEntry(
                            "ResponseJson.zip",
                            this._responseJson,
                            Encoding.UTF8);

                        zip.Save(zippedEntryStream);

                        this.OnPropertyChanging("ResponseJson");
                        this.CompressedResponseJson = zippedEntryStream.ToArray();
                        this.OnPropertyChanged("ResponseJson");
                    }
                }
            }
        }

        public string Order => this.IssueDate.ToString("yyyyMMdd") + this.Number;

        internal Belvovan.IE.BrightPay.Data.Naersa.AepnResultData AepnResult
        {
            get
            {
                return this._aepnResult ?? (this._aepnResult = this.ResponseJson != null
                           ? JsonConvert.DeserializeObject<Belvovan.IE.BrightPay.Data.Naersa.AepnResultData>(this.ResponseJson)
                           : null);
            }
        }

        #endregion
        #region Public Methods
    
        public string GetEmployeeFullName()
        {
            if (this.Employee != null)
            {
                return this.Employee.FullName;
            }
            else
            {
                var aepnResult = this.AepnResult;
                return aepnResult.EmployeeFirstName + " " + aepnResult.EmployeeFamilyName;
            }
        }
    
        #endregion

        #region Internal Methods

        internal void Delete()
        {
            foreach (var action in this.Actions.ToList())
            {
                // ReSharper disable once PossibleNullReferenceException
                this.Employee.Context.DeleteObject(action);
            }

            // ReSharper disable once PossibleNullReferenceException
            this.Employee.Context.DeleteObject(this);
        }

        internal static void CreateFromNaersaAepnResult(
            Entities context,
            Belvovan.IE.BrightPay.Data.Naersa.AepnResultData aepnResult,
            DateTime requestDateTime,
            DateTime responseDateTime, 
            Dictionary<string, object> responseHeaders)
        {
            if (string.IsNullOrEmpty(aepnResult?.EmployeePpsNumber))
            {
                return;
            }

            var employee = GetEmployee(context, aepnResult.EmploymentId, aepnResult.EmployeePpsNumber);

            if (employee == null)
            {
                return;
            }

            var aepn =
                context.Local<Aepn>().FirstOrDefault(
                    e =>
                        e.Employee == employee &&
                        e.Number == aepnResult.AepnNumber) ?? new Aepn { Employee = employee };

            aepn.Number = aepnResult.AepnNumber;
            aepn.IssueDate = aepnResult.IssueDate;
            aepn.RequestDateTime = requestDateTime;
            aepn.ResponseDateTime = responseDateTime;
            aepn.ResponseHeaders = Belvovan.Utilities.CollectionUtilities.Serialise(responseHeaders, false);
            aepn.ResponseJson = JsonConvert.SerializeObject(
                aepnResult,
                new JsonSerializerSettings
                    { NullValueHandling = NullValueHandling.Ignore });

            aepn._aepnResult = null;

            if (aepn.EntityState == EntityState.Detached)
            {
                context.Aepns.AddObject(aepn);
            }
        }

        private static Employee GetEmployee(Entities context, string employmentId, string ppsn = null)
        {
            Employee employee = null;
            var employees = context
                .Local<Employee>()
                .Where(
                    e => string.Equals(e.PpsNumber, ppsn, StringComparison.OrdinalIgnoreCase) &&
                         (employmentId == null || string.Equals(e.EmploymentId, employmentId, StringComparison.OrdinalIgnoreCase))).ToList();

            if (employees.Count == 1)
            {
                employee = employees[0];
            }
            else if (employees.Count > 1)
            {
                employees = employees.Where(e => string.Equals(e.PpsNumber, ppsn, StringComparison.OrdinalIgnoreCase)).ToList();

                if (employees.Count == 1)
                {
                    employee = employees[0];
                }
            }

            if (employee == null && employees.Count > 1)
            {
                return employees.OrderBy(e => e.Id).FirstOrDefault();
            }

            return employee;
        }

        #endregion

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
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
        private long _Id;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long EmployeeId
        {
            get
            {
                return _EmployeeId;
            }
            set
            {
                if (_EmployeeId != value)
                {
                    ReportPropertyChanging("EmployeeId");
                    _EmployeeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeId");
                }
            }
        }
        private long _EmployeeId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int Number
        {
            get
            {
                return _Number;
            }
            set
            {
                if (_Number != value)
                {
                    ReportPropertyChanging("Number");
                    _Number = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Number");
                }
            }
        }
        private int _Number;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime IssueDate
        {
            get
            {
                return _IssueDate;
            }
            set
            {
                if (_IssueDate != value)
                {
                    ReportPropertyChanging("IssueDate");
                    _IssueDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IssueDate");
                }
            }
        }
        private global::System.DateTime _IssueDate;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> RequestDateTime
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
        private Nullable<global::System.DateTime> _RequestDateTime;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> ResponseDateTime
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
        private Nullable<global::System.DateTime> _ResponseDateTime;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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
        private string _ResponseHeaders;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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
        private byte[] _CompressedResponseJson;

        #endregion

        #region Navigation Properties
    
        [XmlIgnoreAttribute]
        [SoapIgnoreAttribute]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeAepn", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeAepn", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeAepn", "Employee").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeAepn", "Employee");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeAepn", "Employee", value);
                }
            }
        }
    
        [XmlIgnoreAttribute]
        [SoapIgnoreAttribute]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AepnAepnAction", "AepnAction")]
        public EntityCollection<AepnAction> Actions
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AepnAction>("BrightPayModel.AepnAepnAction", "AepnAction");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AepnAction>("BrightPayModel.AepnAepnAction", "AepnAction", value);
                }
            }
        }

        #endregion
    }

}
