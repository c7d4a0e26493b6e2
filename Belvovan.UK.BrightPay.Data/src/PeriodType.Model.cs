using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A pay frequency of the employer: weekly or monthly periods of a length (1 for weekly, 2 for
    /// fortnightly, 4 for four-weekly; 1 for monthly, 3 for quarterly), with its periods.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "PeriodType")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class PeriodType : EntityObject, IPeriodType, IEntity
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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    ReportPropertyChanging("Name");
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long PeriodTypeBasisId
        {
            get
            {
                return _PeriodTypeBasisId;
            }
            set
            {
                if (_PeriodTypeBasisId != value)
                {
                    ReportPropertyChanging("PeriodTypeBasisId");
                    _PeriodTypeBasisId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodTypeBasisId");
                }
            }
        }
        private long _PeriodTypeBasisId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int Length
        {
            get
            {
                return _Length;
            }
            set
            {
                if (_Length != value)
                {
                    ReportPropertyChanging("Length");
                    _Length = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Length");
                }
            }
        }
        private int _Length;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodTypesPeriods", "Periods")]
        public EntityCollection<Period> Periods
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Period>("BrightPayModel.PeriodTypesPeriods", "Periods");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Period>("BrightPayModel.PeriodTypesPeriods", "Periods", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodTypesEmployees", "Employees")]
        public EntityCollection<Employee> Employees
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Employee>("BrightPayModel.PeriodTypesEmployees", "Employees");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Employee>("BrightPayModel.PeriodTypesEmployees", "Employees", value);
                }
            }
        }

        #endregion
    }
}
