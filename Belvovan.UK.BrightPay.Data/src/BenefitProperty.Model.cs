using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// One named detail of a benefit, held in the value column of its kind.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "BenefitProperty")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class BenefitProperty : EntityObject, IEntity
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
        public long BenefitId
        {
            get
            {
                return _BenefitId;
            }
            set
            {
                if (_BenefitId != value)
                {
                    ReportPropertyChanging("BenefitId");
                    _BenefitId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BenefitId");
                }
            }
        }
        private long _BenefitId;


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
        public int Order
        {
            get
            {
                return _Order;
            }
            set
            {
                if (_Order != value)
                {
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                }
            }
        }
        private int _Order;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string StringValue
        {
            get
            {
                return _StringValue;
            }
            set
            {
                if (_StringValue != value)
                {
                    ReportPropertyChanging("StringValue");
                    _StringValue = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("StringValue");
                }
            }
        }
        private string _StringValue;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public decimal? DecimalValue
        {
            get
            {
                return _DecimalValue;
            }
            set
            {
                if (_DecimalValue != value)
                {
                    ReportPropertyChanging("DecimalValue");
                    _DecimalValue = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DecimalValue");
                }
            }
        }
        private decimal? _DecimalValue;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? DateValue
        {
            get
            {
                return _DateValue;
            }
            set
            {
                if (_DateValue != value)
                {
                    ReportPropertyChanging("DateValue");
                    _DateValue = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateValue");
                }
            }
        }
        private DateTime? _DateValue;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public bool? BooleanValue
        {
            get
            {
                return _BooleanValue;
            }
            set
            {
                if (_BooleanValue != value)
                {
                    ReportPropertyChanging("BooleanValue");
                    _BooleanValue = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BooleanValue");
                }
            }
        }
        private bool? _BooleanValue;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "BenefitBenefitProperty", "Benefit")]
        public Benefit Benefit
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Benefit>("BrightPayModel.BenefitBenefitProperty", "Benefit").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Benefit>("BrightPayModel.BenefitBenefitProperty", "Benefit").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Benefit> BenefitReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Benefit>("BrightPayModel.BenefitBenefitProperty", "Benefit");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Benefit>("BrightPayModel.BenefitBenefitProperty", "Benefit", value);
                }
            }
        }

        #endregion
    }
}
