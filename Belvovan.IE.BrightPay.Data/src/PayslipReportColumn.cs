#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.IE.BrightPay.Data.Reporting;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// DataContract with IsReference=true makes DataContract serialization write shared objects
    /// once and refer to them after that. This lets the cycle from column to associations and back
    /// to column serialize without recursing forever.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PayslipReportColumn")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class PayslipReportColumn : EntityObject, IReportColumn, IEntity 
    {
        /// <summary>
        /// Computed only, with no Edm or DataMember attribute, so it is neither stored nor
        /// serialized. The ordinal comparison is case-sensitive: "WorksNumber" gives true,
        /// "worksNumber" gives false. A null Name gives false, because CompareOrdinal orders null
        /// before any string and so never returns 0.
        /// </summary>
        public bool IsNumberString
        { get { return string.CompareOrdinal(Name, "WorksNumber") == 0; } }
   
        /// <summary>
        /// This is the entity key. Once a context tracks the entity, Entity Framework rejects
        /// changes to key properties, so Id should only be set before the entity is attached or
        /// added.
        /// </summary>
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
                // Skipping equal values keeps an unchanged assignment from raising change events
                // and from marking the entity Modified.
                if (_Id != value)
                {
                    // Changing must come before the field write so the context can still read the
                    // old value. Changed, after the write, records the property as modified;
                    // reversing them or dropping either one breaks change tracking.
                    ReportPropertyChanging("Id");
                    // For value types, SetValidValue returns its argument as it is; only the
                    // string overloads check for null.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long Category
        {
            get
            {
                return _Category;
            }
            set
            {
                if (_Category != value)
                {
                    ReportPropertyChanging("Category");
                    _Category = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Category");
                }
            }
        }
        private long _Category;
    
        /// <summary>
        /// Kept as a plain scalar next to the DataType navigation property further down, which
        /// resolves the related DataType through the relationship manager.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long DataTypeId
        {
            get
            {
                return _DataTypeId;
            }
            set
            {
                if (_DataTypeId != value)
                {
                    ReportPropertyChanging("DataTypeId");
                    _DataTypeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DataTypeId");
                }
            }
        }
        private long _DataTypeId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Expression
        {
            get
            {
                return _Expression;
            }
            set
            {
                if (_Expression != value)
                {
                    ReportPropertyChanging("Expression");
                    // The true argument marks the string as nullable, matching IsNullable=true, so
                    // null is stored as null.
                    _Expression = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Expression");
                }
            }
        }
        private string _Expression;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                    // The false argument makes SetValidValue throw a ConstraintException when the
                    // value is null, matching IsNullable=false. A null Name is rejected here,
                    // before the change is reported as finished.
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string FriendlyName
        {
            get
            {
                return _FriendlyName;
            }
            set
            {
                if (_FriendlyName != value)
                {
                    ReportPropertyChanging("FriendlyName");
                    // Nullable like Expression, so null clears the value without an error.
                    _FriendlyName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("FriendlyName");
                }
            }
        }
        private string _FriendlyName;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsIncludedByDefault
        {
            get
            {
                return _IsIncludedByDefault;
            }
            set
            {
                if (_IsIncludedByDefault != value)
                {
                    ReportPropertyChanging("IsIncludedByDefault");
                    _IsIncludedByDefault = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsIncludedByDefault");
                }
            }
        }
        private bool _IsIncludedByDefault;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public double DefaultWidth
        {
            get
            {
                return _DefaultWidth;
            }
            set
            {
                // With double, != is true when either side is NaN, so assigning NaN over NaN still
                // reports a change each time.
                if (_DefaultWidth != value)
                {
                    ReportPropertyChanging("DefaultWidth");
                    _DefaultWidth = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DefaultWidth");
                }
            }
        }
        private double _DefaultWidth;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> DefaultResultsOrderPriority
        {
            get
            {
                return _DefaultResultsOrderPriority;
            }
            set
            {
                // Lifted comparison on Nullable<int>: null against null counts as equal and skips
                // notification, while null against 0 counts as different and raises it.
                if (_DefaultResultsOrderPriority != value)
                {
                    ReportPropertyChanging("DefaultResultsOrderPriority");
                    _DefaultResultsOrderPriority = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DefaultResultsOrderPriority");
                }
            }
        }
        private Nullable<int> _DefaultResultsOrderPriority;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsReverseResultsOrderByDefault
        {
            get
            {
                return _IsReverseResultsOrderByDefault;
            }
            set
            {
                if (_IsReverseResultsOrderByDefault != value)
                {
                    ReportPropertyChanging("IsReverseResultsOrderByDefault");
                    _IsReverseResultsOrderByDefault = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsReverseResultsOrderByDefault");
                }
            }
        }
        private bool _IsReverseResultsOrderByDefault;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsAggregateGroup
        {
            get
            {
                return _IsAggregateGroup;
            }
            set
            {
                if (_IsAggregateGroup != value)
                {
                    ReportPropertyChanging("IsAggregateGroup");
                    _IsAggregateGroup = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAggregateGroup");
                }
            }
        }
        private bool _IsAggregateGroup;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsDepartmental
        {
            get
            {
                return _IsDepartmental;
            }
            set
            {
                if (_IsDepartmental != value)
                {
                    ReportPropertyChanging("IsDepartmental");
                    _IsDepartmental = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDepartmental");
                }
            }
        }
        private bool _IsDepartmental;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal Order
        {
            get
            {
                return _Order;
            }
            set
            {
                // Decimal equality ignores scale, so assigning 1.00m over a stored 1.0m counts as
                // unchanged. The field keeps 1.0m and no notification is raised.
                if (_Order != value)
                {
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                }
            }
        }
        private decimal _Order;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsCumulative
        {
            get
            {
                return _IsCumulative;
            }
            set
            {
                if (_IsCumulative != value)
                {
                    ReportPropertyChanging("IsCumulative");
                    _IsCumulative = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsCumulative");
                }
            }
        }
        private bool _IsCumulative;

        /// <summary>
        /// The getter returns the Value of the related EntityReference, which is null while the
        /// related DataType is neither loaded nor attached. Assigning null removes the
        /// relationship. XmlIgnore and SoapIgnore keep this property out of XML and SOAP
        /// serialization, while DataMember keeps it in DataContract serialization.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DataTypePayslipReportColumn", "DataType")]
        public DataType DataType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DataType>("BrightPayModel.DataTypePayslipReportColumn", "DataType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DataType>("BrightPayModel.DataTypePayslipReportColumn", "DataType").Value = value;
            }
        }
        /// <summary>
        /// Gives access to the raw EntityReference, for example to load it or read its key. The
        /// setter ignores null, so this property cannot clear the reference;
        /// InitializeRelatedReference only attaches a supplied reference object.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DataType> DataTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DataType>("BrightPayModel.DataTypePayslipReportColumn", "DataType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DataType>("BrightPayModel.DataTypePayslipReportColumn", "DataType", value);
                }
            }
        }

        /// <summary>
        /// This relationship name is the same one PayslipReportColumnAssociation.Column uses from
        /// the other end. Adding an association here and setting that association's Column are two
        /// sides of one relationship, and the relationship manager keeps both ends in step.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipReportColumnPayslipReportColumnAssociation", "PayslipReportColumnAssociation")]
        public EntityCollection<PayslipReportColumnAssociation> ReportColumnAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PayslipReportColumnAssociation>("BrightPayModel.PayslipReportColumnPayslipReportColumnAssociation", "PayslipReportColumnAssociation");
            }
            set
            {
                // A null collection is ignored, so the getter never returns null through an
                // assignment made here.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PayslipReportColumnAssociation>("BrightPayModel.PayslipReportColumnPayslipReportColumnAssociation", "PayslipReportColumnAssociation", value);
                }
            }
        }
    
        /// <summary>
        /// Explicit implementation exposes Entity Framework's EntityState through IEntity without
        /// adding another public member to the class.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }
    }
}
