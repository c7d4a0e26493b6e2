using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Statutory Paternity Pay (adoption) of an ordinary paternity leave for adoption, paid on a payslip.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "OrdinaryStatutoryPaternityPayForAdoptionPayment")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class OrdinaryStatutoryPaternityPayForAdoptionPayment : EntityObject, IEntity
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
        public long OrdinaryPaternityLeaveForAdoptionId
        {
            get
            {
                return _OrdinaryPaternityLeaveForAdoptionId;
            }
            set
            {
                if (_OrdinaryPaternityLeaveForAdoptionId != value)
                {
                    ReportPropertyChanging("OrdinaryPaternityLeaveForAdoptionId");
                    _OrdinaryPaternityLeaveForAdoptionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OrdinaryPaternityLeaveForAdoptionId");
                }
            }
        }
        private long _OrdinaryPaternityLeaveForAdoptionId;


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
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "OrdinaryPaternityLeaveForAdoptionOrdinaryStatutoryPaternityPayForAdoptionPayment", "OrdinaryPaternityLeaveForAdoption")]
        public OrdinaryPaternityLeaveForAdoption OrdinaryPaternityLeaveForAdoption
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrdinaryPaternityLeaveForAdoption>("BrightPayModel.OrdinaryPaternityLeaveForAdoptionOrdinaryStatutoryPaternityPayForAdoptionPayment", "OrdinaryPaternityLeaveForAdoption").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrdinaryPaternityLeaveForAdoption>("BrightPayModel.OrdinaryPaternityLeaveForAdoptionOrdinaryStatutoryPaternityPayForAdoptionPayment", "OrdinaryPaternityLeaveForAdoption").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<OrdinaryPaternityLeaveForAdoption> OrdinaryPaternityLeaveForAdoptionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrdinaryPaternityLeaveForAdoption>("BrightPayModel.OrdinaryPaternityLeaveForAdoptionOrdinaryStatutoryPaternityPayForAdoptionPayment", "OrdinaryPaternityLeaveForAdoption");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<OrdinaryPaternityLeaveForAdoption>("BrightPayModel.OrdinaryPaternityLeaveForAdoptionOrdinaryStatutoryPaternityPayForAdoptionPayment", "OrdinaryPaternityLeaveForAdoption", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipOrdinaryStatutoryPaternityPayForAdoptionPayment", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipOrdinaryStatutoryPaternityPayForAdoptionPayment", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipOrdinaryStatutoryPaternityPayForAdoptionPayment", "Payslip").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipOrdinaryStatutoryPaternityPayForAdoptionPayment", "Payslip");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipOrdinaryStatutoryPaternityPayForAdoptionPayment", "Payslip", value);
                }
            }
        }

        #endregion
    }
}
