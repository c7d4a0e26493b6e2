using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The Statutory Neonatal Care Pay of one neonatal care leave block paid on a payslip.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "StatutoryNeonatalCarePayPayment")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class StatutoryNeonatalCarePayPayment : EntityObject, IEntity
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
        public long NeonatalCareLeaveBlockId
        {
            get
            {
                return _NeonatalCareLeaveBlockId;
            }
            set
            {
                if (_NeonatalCareLeaveBlockId != value)
                {
                    ReportPropertyChanging("NeonatalCareLeaveBlockId");
                    _NeonatalCareLeaveBlockId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NeonatalCareLeaveBlockId");
                }
            }
        }
        private long _NeonatalCareLeaveBlockId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                if (_StartDate != value)
                {
                    ReportPropertyChanging("StartDate");
                    _StartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartDate");
                }
            }
        }
        private DateTime _StartDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime EndDate
        {
            get
            {
                return _EndDate;
            }
            set
            {
                if (_EndDate != value)
                {
                    ReportPropertyChanging("EndDate");
                    _EndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EndDate");
                }
            }
        }
        private DateTime _EndDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    ReportPropertyChanging("Description");
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        private string _Description;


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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAmountOverridden
        {
            get
            {
                return _IsAmountOverridden;
            }
            set
            {
                if (_IsAmountOverridden != value)
                {
                    ReportPropertyChanging("IsAmountOverridden");
                    _IsAmountOverridden = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAmountOverridden");
                }
            }
        }
        private bool _IsAmountOverridden;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipStatutoryNeonatalCarePayPayment", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipStatutoryNeonatalCarePayPayment", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipStatutoryNeonatalCarePayPayment", "Payslip").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipStatutoryNeonatalCarePayPayment", "Payslip");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipStatutoryNeonatalCarePayPayment", "Payslip", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "NeonatalCareLeaveBlockStatutoryNeonatalCarePayPayment", "NeonatalCareLeaveBlock")]
        public NeonatalCareLeaveBlock Block
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NeonatalCareLeaveBlock>("BrightPayModel.NeonatalCareLeaveBlockStatutoryNeonatalCarePayPayment", "NeonatalCareLeaveBlock").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NeonatalCareLeaveBlock>("BrightPayModel.NeonatalCareLeaveBlockStatutoryNeonatalCarePayPayment", "NeonatalCareLeaveBlock").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<NeonatalCareLeaveBlock> BlockReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NeonatalCareLeaveBlock>("BrightPayModel.NeonatalCareLeaveBlockStatutoryNeonatalCarePayPayment", "NeonatalCareLeaveBlock");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<NeonatalCareLeaveBlock>("BrightPayModel.NeonatalCareLeaveBlockStatutoryNeonatalCarePayPayment", "NeonatalCareLeaveBlock", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "StatutoryNeonatalCarePayPaymentStatutoryNeonatalCarePayPaymentDepartmentAssociation", "StatutoryNeonatalCarePayPaymentDepartmentAssociation")]
        public EntityCollection<StatutoryNeonatalCarePayPaymentDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutoryNeonatalCarePayPaymentDepartmentAssociation>("BrightPayModel.StatutoryNeonatalCarePayPaymentStatutoryNeonatalCarePayPaymentDepartmentAssociation", "StatutoryNeonatalCarePayPaymentDepartmentAssociation");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<StatutoryNeonatalCarePayPaymentDepartmentAssociation>("BrightPayModel.StatutoryNeonatalCarePayPaymentStatutoryNeonatalCarePayPaymentDepartmentAssociation", "StatutoryNeonatalCarePayPaymentDepartmentAssociation", value);
                }
            }
        }

        #endregion
    }
}
