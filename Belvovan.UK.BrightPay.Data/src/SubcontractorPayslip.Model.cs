using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A subcontractor's payslip for one tax period: gross pay, materials, VAT and the CIS deduction
    /// taken from the deductable pay. It is open until the period is closed.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "SubcontractorPayslip")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class SubcontractorPayslip : EntityObject, IEntityWithContext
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
        public long SubcontractorId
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
        private long _SubcontractorId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsOpen
        {
            get
            {
                return _IsOpen;
            }
            set
            {
                if (_IsOpen != value)
                {
                    ReportPropertyChanging("IsOpen");
                    _IsOpen = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsOpen");
                }
            }
        }
        private bool _IsOpen;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public TaxPeriodTypeId TaxPeriodTypeId
        {
            get
            {
                return _TaxPeriodTypeId;
            }
            set
            {
                if (_TaxPeriodTypeId != value)
                {
                    ReportPropertyChanging("TaxPeriodTypeId");
                    _TaxPeriodTypeId = (TaxPeriodTypeId)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("TaxPeriodTypeId");
                }
            }
        }
        private TaxPeriodTypeId _TaxPeriodTypeId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int TaxPeriodNumber
        {
            get
            {
                return _TaxPeriodNumber;
            }
            set
            {
                if (_TaxPeriodNumber != value)
                {
                    ReportPropertyChanging("TaxPeriodNumber");
                    _TaxPeriodNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TaxPeriodNumber");
                }
            }
        }
        private int _TaxPeriodNumber;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime TaxPeriodEndDate
        {
            get
            {
                return _TaxPeriodEndDate;
            }
            set
            {
                if (_TaxPeriodEndDate != value)
                {
                    ReportPropertyChanging("TaxPeriodEndDate");
                    _TaxPeriodEndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TaxPeriodEndDate");
                }
            }
        }
        private DateTime _TaxPeriodEndDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? PayDate
        {
            get
            {
                return _PayDate;
            }
            set
            {
                if (_PayDate != value)
                {
                    ReportPropertyChanging("PayDate");
                    _PayDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayDate");
                }
            }
        }
        private DateTime? _PayDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal BasicPay
        {
            get
            {
                return _BasicPay;
            }
            set
            {
                if (_BasicPay != value)
                {
                    ReportPropertyChanging("BasicPay");
                    _BasicPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BasicPay");
                }
            }
        }
        private decimal _BasicPay;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal GrossPayForPercentageAdditions
        {
            get
            {
                return _GrossPayForPercentageAdditions;
            }
            set
            {
                if (_GrossPayForPercentageAdditions != value)
                {
                    ReportPropertyChanging("GrossPayForPercentageAdditions");
                    _GrossPayForPercentageAdditions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("GrossPayForPercentageAdditions");
                }
            }
        }
        private decimal _GrossPayForPercentageAdditions;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal GrossPay
        {
            get
            {
                return _GrossPay;
            }
            set
            {
                if (_GrossPay != value)
                {
                    ReportPropertyChanging("GrossPay");
                    _GrossPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("GrossPay");
                }
            }
        }
        private decimal _GrossPay;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal CostOfMaterials
        {
            get
            {
                return _CostOfMaterials;
            }
            set
            {
                if (_CostOfMaterials != value)
                {
                    ReportPropertyChanging("CostOfMaterials");
                    _CostOfMaterials = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CostOfMaterials");
                }
            }
        }
        private decimal _CostOfMaterials;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal Vat
        {
            get
            {
                return _Vat;
            }
            set
            {
                if (_Vat != value)
                {
                    ReportPropertyChanging("Vat");
                    _Vat = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Vat");
                }
            }
        }
        private decimal _Vat;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal CisDeductablePay
        {
            get
            {
                return _CisDeductablePay;
            }
            set
            {
                if (_CisDeductablePay != value)
                {
                    ReportPropertyChanging("CisDeductablePay");
                    _CisDeductablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CisDeductablePay");
                }
            }
        }
        private decimal _CisDeductablePay;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal CisDeduction
        {
            get
            {
                return _CisDeduction;
            }
            set
            {
                if (_CisDeduction != value)
                {
                    ReportPropertyChanging("CisDeduction");
                    _CisDeduction = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CisDeduction");
                }
            }
        }
        private decimal _CisDeduction;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal NetPay
        {
            get
            {
                return _NetPay;
            }
            set
            {
                if (_NetPay != value)
                {
                    ReportPropertyChanging("NetPay");
                    _NetPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NetPay");
                }
            }
        }
        private decimal _NetPay;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsVatRegistered
        {
            get
            {
                return _IsVatRegistered;
            }
            set
            {
                if (_IsVatRegistered != value)
                {
                    ReportPropertyChanging("IsVatRegistered");
                    _IsVatRegistered = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsVatRegistered");
                }
            }
        }
        private bool _IsVatRegistered;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsCostOfMaterialsAddedToBasicPay
        {
            get
            {
                return _IsCostOfMaterialsAddedToBasicPay;
            }
            set
            {
                if (_IsCostOfMaterialsAddedToBasicPay != value)
                {
                    ReportPropertyChanging("IsCostOfMaterialsAddedToBasicPay");
                    _IsCostOfMaterialsAddedToBasicPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsCostOfMaterialsAddedToBasicPay");
                }
            }
        }
        private bool _IsCostOfMaterialsAddedToBasicPay;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsVatAddedToBasicPay
        {
            get
            {
                return _IsVatAddedToBasicPay;
            }
            set
            {
                if (_IsVatAddedToBasicPay != value)
                {
                    ReportPropertyChanging("IsVatAddedToBasicPay");
                    _IsVatAddedToBasicPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsVatAddedToBasicPay");
                }
            }
        }
        private bool _IsVatAddedToBasicPay;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal DailyRate
        {
            get
            {
                return _DailyRate;
            }
            set
            {
                if (_DailyRate != value)
                {
                    ReportPropertyChanging("DailyRate");
                    _DailyRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DailyRate");
                }
            }
        }
        private decimal _DailyRate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal HourlyRate
        {
            get
            {
                return _HourlyRate;
            }
            set
            {
                if (_HourlyRate != value)
                {
                    ReportPropertyChanging("HourlyRate");
                    _HourlyRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HourlyRate");
                }
            }
        }
        private decimal _HourlyRate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public PaymentMethod PaymentMethod
        {
            get
            {
                return _PaymentMethod;
            }
            set
            {
                if (_PaymentMethod != value)
                {
                    ReportPropertyChanging("PaymentMethod");
                    _PaymentMethod = (PaymentMethod)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("PaymentMethod");
                }
            }
        }
        private PaymentMethod _PaymentMethod;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankName
        {
            get
            {
                return _PaymentBankName;
            }
            set
            {
                if (_PaymentBankName != value)
                {
                    ReportPropertyChanging("PaymentBankName");
                    _PaymentBankName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankName");
                }
            }
        }
        private string _PaymentBankName;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankBranch
        {
            get
            {
                return _PaymentBankBranch;
            }
            set
            {
                if (_PaymentBankBranch != value)
                {
                    ReportPropertyChanging("PaymentBankBranch");
                    _PaymentBankBranch = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankBranch");
                }
            }
        }
        private string _PaymentBankBranch;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankSortCode
        {
            get
            {
                return _PaymentBankSortCode;
            }
            set
            {
                if (_PaymentBankSortCode != value)
                {
                    ReportPropertyChanging("PaymentBankSortCode");
                    _PaymentBankSortCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankSortCode");
                }
            }
        }
        private string _PaymentBankSortCode;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankAccountName
        {
            get
            {
                return _PaymentBankAccountName;
            }
            set
            {
                if (_PaymentBankAccountName != value)
                {
                    ReportPropertyChanging("PaymentBankAccountName");
                    _PaymentBankAccountName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankAccountName");
                }
            }
        }
        private string _PaymentBankAccountName;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankAccountNumber
        {
            get
            {
                return _PaymentBankAccountNumber;
            }
            set
            {
                if (_PaymentBankAccountNumber != value)
                {
                    ReportPropertyChanging("PaymentBankAccountNumber");
                    _PaymentBankAccountNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankAccountNumber");
                }
            }
        }
        private string _PaymentBankAccountNumber;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankReference
        {
            get
            {
                return _PaymentBankReference;
            }
            set
            {
                if (_PaymentBankReference != value)
                {
                    ReportPropertyChanging("PaymentBankReference");
                    _PaymentBankReference = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankReference");
                }
            }
        }
        private string _PaymentBankReference;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankBacsHash
        {
            get
            {
                return _PaymentBankBacsHash;
            }
            set
            {
                if (_PaymentBankBacsHash != value)
                {
                    ReportPropertyChanging("PaymentBankBacsHash");
                    _PaymentBankBacsHash = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankBacsHash");
                }
            }
        }
        private string _PaymentBankBacsHash;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorSubcontractorPayslip", "Subcontractor")]
        public Subcontractor Subcontractor
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subcontractor>("BrightPayModel.SubcontractorSubcontractorPayslip", "Subcontractor").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subcontractor>("BrightPayModel.SubcontractorSubcontractorPayslip", "Subcontractor").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Subcontractor> SubcontractorReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subcontractor>("BrightPayModel.SubcontractorSubcontractorPayslip", "Subcontractor");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Subcontractor>("BrightPayModel.SubcontractorSubcontractorPayslip", "Subcontractor", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorPayslipAddition", "Addition")]
        public EntityCollection<Addition> Additions
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Addition>("BrightPayModel.SubcontractorPayslipAddition", "Addition");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Addition>("BrightPayModel.SubcontractorPayslipAddition", "Addition", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorPayslipDeduction", "Deduction")]
        public EntityCollection<Deduction> Deductions
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Deduction>("BrightPayModel.SubcontractorPayslipDeduction", "Deduction");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Deduction>("BrightPayModel.SubcontractorPayslipDeduction", "Deduction", value);
                }
            }
        }

        #endregion
    }
}
