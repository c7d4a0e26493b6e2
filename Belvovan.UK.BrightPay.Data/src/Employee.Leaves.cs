using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The employee's calendar days and parenting leaves.
    /// </summary>
    public partial class Employee
    {
        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeDay", "Day")]
        public EntityCollection<Day> Days
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Day>("BrightPayModel.EmployeeDay", "Day");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Day>("BrightPayModel.EmployeeDay", "Day", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeAdditionalPaternityLeave", "AdditionalPaternityLeave")]
        public EntityCollection<AdditionalPaternityLeave> AdditionalPaternityLeaves
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdditionalPaternityLeave>("BrightPayModel.EmployeeAdditionalPaternityLeave", "AdditionalPaternityLeave");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdditionalPaternityLeave>("BrightPayModel.EmployeeAdditionalPaternityLeave", "AdditionalPaternityLeave", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeAdditionalPaternityLeaveForAdoption", "AdditionalPaternityLeaveForAdoption")]
        public EntityCollection<AdditionalPaternityLeaveForAdoption> AdditionalPaternityLeavesForAdoption
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdditionalPaternityLeaveForAdoption>("BrightPayModel.EmployeeAdditionalPaternityLeaveForAdoption", "AdditionalPaternityLeaveForAdoption");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdditionalPaternityLeaveForAdoption>("BrightPayModel.EmployeeAdditionalPaternityLeaveForAdoption", "AdditionalPaternityLeaveForAdoption", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeOrdinaryPaternityLeave", "OrdinaryPaternityLeave")]
        public EntityCollection<OrdinaryPaternityLeave> OrdinaryPaternityLeaves
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OrdinaryPaternityLeave>("BrightPayModel.EmployeeOrdinaryPaternityLeave", "OrdinaryPaternityLeave");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OrdinaryPaternityLeave>("BrightPayModel.EmployeeOrdinaryPaternityLeave", "OrdinaryPaternityLeave", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeOrdinaryPaternityLeaveForAdoption", "OrdinaryPaternityLeaveForAdoption")]
        public EntityCollection<OrdinaryPaternityLeaveForAdoption> OrdinaryPaternityLeavesForAdoption
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OrdinaryPaternityLeaveForAdoption>("BrightPayModel.EmployeeOrdinaryPaternityLeaveForAdoption", "OrdinaryPaternityLeaveForAdoption");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OrdinaryPaternityLeaveForAdoption>("BrightPayModel.EmployeeOrdinaryPaternityLeaveForAdoption", "OrdinaryPaternityLeaveForAdoption", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeAdoptionLeave", "AdoptionLeave")]
        public EntityCollection<AdoptionLeave> AdoptionLeaves
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdoptionLeave>("BrightPayModel.EmployeeAdoptionLeave", "AdoptionLeave");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdoptionLeave>("BrightPayModel.EmployeeAdoptionLeave", "AdoptionLeave", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeMaternityLeave", "MaternityLeave")]
        public EntityCollection<MaternityLeave> MaternityLeaves
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<MaternityLeave>("BrightPayModel.EmployeeMaternityLeave", "MaternityLeave");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<MaternityLeave>("BrightPayModel.EmployeeMaternityLeave", "MaternityLeave", value);
                }
            }
        }
        #endregion
    }
}
