using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A payment on a payslip for a number of units of work at a piece rate.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "PiecePayment")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class PiecePayment : EntityObject, IEntity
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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? PieceRateId
        {
            get
            {
                return _PieceRateId;
            }
            set
            {
                if (_PieceRateId != value)
                {
                    ReportPropertyChanging("PieceRateId");
                    _PieceRateId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PieceRateId");
                }
            }
        }
        private long? _PieceRateId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal Units
        {
            get
            {
                return _Units;
            }
            set
            {
                if (_Units != value)
                {
                    ReportPropertyChanging("Units");
                    _Units = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Units");
                }
            }
        }
        private decimal _Units;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal Rate
        {
            get
            {
                return _Rate;
            }
            set
            {
                if (_Rate != value)
                {
                    ReportPropertyChanging("Rate");
                    _Rate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Rate");
                }
            }
        }
        private decimal _Rate;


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
        public bool IsPayeDeducted
        {
            get
            {
                return _IsPayeDeducted;
            }
            set
            {
                if (_IsPayeDeducted != value)
                {
                    ReportPropertyChanging("IsPayeDeducted");
                    _IsPayeDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPayeDeducted");
                }
            }
        }
        private bool _IsPayeDeducted = true;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsNationalInsuranceDeducted
        {
            get
            {
                return _IsNationalInsuranceDeducted;
            }
            set
            {
                if (_IsNationalInsuranceDeducted != value)
                {
                    ReportPropertyChanging("IsNationalInsuranceDeducted");
                    _IsNationalInsuranceDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsNationalInsuranceDeducted");
                }
            }
        }
        private bool _IsNationalInsuranceDeducted = true;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipPiecePayment", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPiecePayment", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPiecePayment", "Payslip").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPiecePayment", "Payslip");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipPiecePayment", "Payslip", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PieceRatePiecePayment", "PieceRate")]
        public PieceRate PieceRate
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PieceRate>("BrightPayModel.PieceRatePiecePayment", "PieceRate").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PieceRate>("BrightPayModel.PieceRatePiecePayment", "PieceRate").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PieceRate> PieceRateReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PieceRate>("BrightPayModel.PieceRatePiecePayment", "PieceRate");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PieceRate>("BrightPayModel.PieceRatePiecePayment", "PieceRate", value);
                }
            }
        }

        #endregion
    }
}
