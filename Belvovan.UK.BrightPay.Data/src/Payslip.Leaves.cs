using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The statutory paternity pay payments of the payslip.
    /// </summary>
    public partial class Payslip
    {
        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipAdditionalStatutoryPaternityPayPayment", "AdditionalStatutoryPaternityPayPayment")]
        public EntityCollection<AdditionalStatutoryPaternityPayPayment> AdditionalStatutoryPaternityPayPayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdditionalStatutoryPaternityPayPayment>("BrightPayModel.PayslipAdditionalStatutoryPaternityPayPayment", "AdditionalStatutoryPaternityPayPayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdditionalStatutoryPaternityPayPayment>("BrightPayModel.PayslipAdditionalStatutoryPaternityPayPayment", "AdditionalStatutoryPaternityPayPayment", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipAdditionalStatutoryPaternityPayForAdoptionPayment", "AdditionalStatutoryPaternityPayForAdoptionPayment")]
        public EntityCollection<AdditionalStatutoryPaternityPayForAdoptionPayment> AdditionalStatutoryPaternityPayForAdoptionPayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdditionalStatutoryPaternityPayForAdoptionPayment>("BrightPayModel.PayslipAdditionalStatutoryPaternityPayForAdoptionPayment", "AdditionalStatutoryPaternityPayForAdoptionPayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdditionalStatutoryPaternityPayForAdoptionPayment>("BrightPayModel.PayslipAdditionalStatutoryPaternityPayForAdoptionPayment", "AdditionalStatutoryPaternityPayForAdoptionPayment", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipOrdinaryStatutoryPaternityPayPayment", "OrdinaryStatutoryPaternityPayPayment")]
        public EntityCollection<OrdinaryStatutoryPaternityPayPayment> OrdinaryStatutoryPaternityPayPayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OrdinaryStatutoryPaternityPayPayment>("BrightPayModel.PayslipOrdinaryStatutoryPaternityPayPayment", "OrdinaryStatutoryPaternityPayPayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OrdinaryStatutoryPaternityPayPayment>("BrightPayModel.PayslipOrdinaryStatutoryPaternityPayPayment", "OrdinaryStatutoryPaternityPayPayment", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipOrdinaryStatutoryPaternityPayForAdoptionPayment", "OrdinaryStatutoryPaternityPayForAdoptionPayment")]
        public EntityCollection<OrdinaryStatutoryPaternityPayForAdoptionPayment> OrdinaryStatutoryPaternityPayForAdoptionPayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OrdinaryStatutoryPaternityPayForAdoptionPayment>("BrightPayModel.PayslipOrdinaryStatutoryPaternityPayForAdoptionPayment", "OrdinaryStatutoryPaternityPayForAdoptionPayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OrdinaryStatutoryPaternityPayForAdoptionPayment>("BrightPayModel.PayslipOrdinaryStatutoryPaternityPayForAdoptionPayment", "OrdinaryStatutoryPaternityPayForAdoptionPayment", value);
                }
            }
        }
        #endregion
    }
}
