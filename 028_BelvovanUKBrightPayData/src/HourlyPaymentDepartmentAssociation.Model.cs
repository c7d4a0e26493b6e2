using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The share (Weighting) of an hourly payment that falls to one department.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "HourlyPaymentDepartmentAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class HourlyPaymentDepartmentAssociation : EntityObject, IDepartmentAssociation, IEntity
    {
        #region Primitive Properties



        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long HourlyPaymentId
        {
            get
            {
                return _HourlyPaymentId;
            }
            set
            {
                if (_HourlyPaymentId != value)
                {
                    ReportPropertyChanging("HourlyPaymentId");
                    _HourlyPaymentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HourlyPaymentId");
                }
            }
        }
        private long _HourlyPaymentId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long DepartmentId
        {
            get
            {
                return _DepartmentId;
            }
            set
            {
                if (_DepartmentId != value)
                {
                    ReportPropertyChanging("DepartmentId");
                    _DepartmentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DepartmentId");
                }
            }
        }
        private long _DepartmentId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal Weighting
        {
            get
            {
                return _Weighting;
            }
            set
            {
                if (_Weighting != value)
                {
                    ReportPropertyChanging("Weighting");
                    _Weighting = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Weighting");
                }
            }
        }
        private decimal _Weighting;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "HourlyPaymentHourlyPaymentDepartmentAssociation", "HourlyPayment")]
        public HourlyPayment HourlyPayment
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HourlyPayment>("BrightPayModel.HourlyPaymentHourlyPaymentDepartmentAssociation", "HourlyPayment").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HourlyPayment>("BrightPayModel.HourlyPaymentHourlyPaymentDepartmentAssociation", "HourlyPayment").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<HourlyPayment> HourlyPaymentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HourlyPayment>("BrightPayModel.HourlyPaymentHourlyPaymentDepartmentAssociation", "HourlyPayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HourlyPayment>("BrightPayModel.HourlyPaymentHourlyPaymentDepartmentAssociation", "HourlyPayment", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentHourlyPaymentDepartmentAssociation", "Department")]
        public Department Department
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentHourlyPaymentDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentHourlyPaymentDepartmentAssociation", "Department").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Department> DepartmentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentHourlyPaymentDepartmentAssociation", "Department");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentHourlyPaymentDepartmentAssociation", "Department", value);
                }
            }
        }

        #endregion
    }
}
