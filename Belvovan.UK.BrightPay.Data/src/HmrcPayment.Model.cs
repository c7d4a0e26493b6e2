using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// What the employer pays HMRC for one month or quarter of the tax year (P32): the amounts
    /// entered for the period; the totals are worked out from the payslips (HmrcPayment.Logic.cs).
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "HmrcPayment")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class HmrcPayment : EntityObject, IEntity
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
        public string PeriodType
        {
            get
            {
                return _PeriodType;
            }
            set
            {
                if (_PeriodType != value)
                {
                    ReportPropertyChanging("PeriodType");
                    _PeriodType = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("PeriodType");
                }
            }
        }
        private string _PeriodType;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime PeriodEndDate
        {
            get
            {
                return _PeriodEndDate;
            }
            set
            {
                if (_PeriodEndDate != value)
                {
                    ReportPropertyChanging("PeriodEndDate");
                    _PeriodEndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodEndDate");
                }
            }
        }
        private DateTime _PeriodEndDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal AdditionalAmount
        {
            get
            {
                return _AdditionalAmount;
            }
            set
            {
                if (_AdditionalAmount != value)
                {
                    ReportPropertyChanging("AdditionalAmount");
                    _AdditionalAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdditionalAmount");
                }
            }
        }
        private decimal _AdditionalAmount;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal AmountPaid
        {
            get
            {
                return _AmountPaid;
            }
            set
            {
                if (_AmountPaid != value)
                {
                    ReportPropertyChanging("AmountPaid");
                    _AmountPaid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AmountPaid");
                }
            }
        }
        private decimal _AmountPaid;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? PaymentDate
        {
            get
            {
                return _PaymentDate;
            }
            set
            {
                if (_PaymentDate != value)
                {
                    ReportPropertyChanging("PaymentDate");
                    _PaymentDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PaymentDate");
                }
            }
        }
        private DateTime? _PaymentDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal TaxRefundReceived
        {
            get
            {
                return _TaxRefundReceived;
            }
            set
            {
                if (_TaxRefundReceived != value)
                {
                    ReportPropertyChanging("TaxRefundReceived");
                    _TaxRefundReceived = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TaxRefundReceived");
                }
            }
        }
        private decimal _TaxRefundReceived;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal StatutoryPayAidReceived
        {
            get
            {
                return _StatutoryPayAidReceived;
            }
            set
            {
                if (_StatutoryPayAidReceived != value)
                {
                    ReportPropertyChanging("StatutoryPayAidReceived");
                    _StatutoryPayAidReceived = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StatutoryPayAidReceived");
                }
            }
        }
        private decimal _StatutoryPayAidReceived;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal DeductionsFromSubcontractors
        {
            get
            {
                return _DeductionsFromSubcontractors;
            }
            set
            {
                if (_DeductionsFromSubcontractors != value)
                {
                    ReportPropertyChanging("DeductionsFromSubcontractors");
                    _DeductionsFromSubcontractors = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DeductionsFromSubcontractors");
                }
            }
        }
        private decimal _DeductionsFromSubcontractors;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsPayingApprenticeshipLevy
        {
            get
            {
                return _IsPayingApprenticeshipLevy;
            }
            set
            {
                if (_IsPayingApprenticeshipLevy != value)
                {
                    ReportPropertyChanging("IsPayingApprenticeshipLevy");
                    _IsPayingApprenticeshipLevy = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPayingApprenticeshipLevy");
                }
            }
        }
        private bool _IsPayingApprenticeshipLevy;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal AnnualApprenticeshipLevyAllowance
        {
            get
            {
                return _AnnualApprenticeshipLevyAllowance;
            }
            set
            {
                if (_AnnualApprenticeshipLevyAllowance != value)
                {
                    ReportPropertyChanging("AnnualApprenticeshipLevyAllowance");
                    _AnnualApprenticeshipLevyAllowance = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualApprenticeshipLevyAllowance");
                }
            }
        }
        private decimal _AnnualApprenticeshipLevyAllowance;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal OverridingPaymentAmount
        {
            get
            {
                return _OverridingPaymentAmount;
            }
            set
            {
                if (_OverridingPaymentAmount != value)
                {
                    ReportPropertyChanging("OverridingPaymentAmount");
                    _OverridingPaymentAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OverridingPaymentAmount");
                }
            }
        }
        private decimal _OverridingPaymentAmount;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "HmrcPaymentReportHmrcPaymentAssociation", "ReportHmrcPaymentAssociation")]
        public EntityCollection<ReportHmrcPaymentAssociation> ReportAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ReportHmrcPaymentAssociation>("BrightPayModel.HmrcPaymentReportHmrcPaymentAssociation", "ReportHmrcPaymentAssociation");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ReportHmrcPaymentAssociation>("BrightPayModel.HmrcPaymentReportHmrcPaymentAssociation", "ReportHmrcPaymentAssociation", value);
                }
            }
        }

        #endregion
    }
}
