using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A phone number of the employee or the subcontractor.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "PhoneNumber")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class PhoneNumber : EntityObject, IEntity
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? EmployeeId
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
        private long? _EmployeeId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? PhoneNumberTypeId
        {
            get
            {
                return _PhoneNumberTypeId;
            }
            set
            {
                if (_PhoneNumberTypeId != value)
                {
                    ReportPropertyChanging("PhoneNumberTypeId");
                    _PhoneNumberTypeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PhoneNumberTypeId");
                }
            }
        }
        private long? _PhoneNumberTypeId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                if (_Value != value)
                {
                    ReportPropertyChanging("Value");
                    _Value = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Value");
                }
            }
        }
        private string _Value;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? SubcontractorId
        {
            get
            {
                return _SubcontractorId;
            }
            set
            {
                if (_SubcontractorId != value)
                {
                    ReportPropertyChanging("SubcontractorId");
                    _SubcontractorId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SubcontractorId");
                }
            }
        }
        private long? _SubcontractorId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Type
        {
            get
            {
                return _Type;
            }
            set
            {
                if (_Type != value)
                {
                    ReportPropertyChanging("Type");
                    _Type = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Type");
                }
            }
        }
        private string _Type;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsPrimary
        {
            get
            {
                return _IsPrimary;
            }
            set
            {
                if (_IsPrimary != value)
                {
                    ReportPropertyChanging("IsPrimary");
                    _IsPrimary = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPrimary");
                }
            }
        }
        private bool _IsPrimary;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeesPhoneNumbers", "Employees")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeesPhoneNumbers", "Employees").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeesPhoneNumbers", "Employees").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeesPhoneNumbers", "Employees");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeesPhoneNumbers", "Employees", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PhoneNumberTypesPhoneNumbers", "PhoneNumberTypes")]
        public PhoneNumberType PhoneNumberType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PhoneNumberType>("BrightPayModel.PhoneNumberTypesPhoneNumbers", "PhoneNumberTypes").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PhoneNumberType>("BrightPayModel.PhoneNumberTypesPhoneNumbers", "PhoneNumberTypes").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PhoneNumberType> PhoneNumberTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PhoneNumberType>("BrightPayModel.PhoneNumberTypesPhoneNumbers", "PhoneNumberTypes");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PhoneNumberType>("BrightPayModel.PhoneNumberTypesPhoneNumbers", "PhoneNumberTypes", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorsPhoneNumbers", "Subcontractors")]
        public Subcontractor Subcontractor
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subcontractor>("BrightPayModel.SubcontractorsPhoneNumbers", "Subcontractors").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subcontractor>("BrightPayModel.SubcontractorsPhoneNumbers", "Subcontractors").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Subcontractor> SubcontractorReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subcontractor>("BrightPayModel.SubcontractorsPhoneNumbers", "Subcontractors");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Subcontractor>("BrightPayModel.SubcontractorsPhoneNumbers", "Subcontractors", value);
                }
            }
        }

        #endregion
    }
}
