using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A benefit in kind payrolled on a payslip.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "BenefitPayment")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class BenefitPayment : EntityObject, IEntity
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
        public long? PayslipId
        {
            get
            {
                return _PayslipId;
            }
            set
            {
                if (_PayslipId != value)
                {
                    ReportPropertyChanging("PayslipId");
                    _PayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipId");
                }
            }
        }
        private long? _PayslipId;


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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal Amount
        {
            get
            {
                return _Amount;
            }
            set
            {
                if (_Amount != value)
                {
                    ReportPropertyChanging("Amount");
                    _Amount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Amount");
                }
            }
        }
        private decimal _Amount;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? BenefitId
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
        private long? _BenefitId;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipBenefitPayment", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipBenefitPayment", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipBenefitPayment", "Payslip").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipBenefitPayment", "Payslip");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipBenefitPayment", "Payslip", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "BenefitBenefitPayment", "Benefit")]
        public Benefit Benefit
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Benefit>("BrightPayModel.BenefitBenefitPayment", "Benefit").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Benefit>("BrightPayModel.BenefitBenefitPayment", "Benefit").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Benefit> BenefitReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Benefit>("BrightPayModel.BenefitBenefitPayment", "Benefit");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Benefit>("BrightPayModel.BenefitBenefitPayment", "Benefit", value);
                }
            }
        }

        #endregion
    }
}
