using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Employee
    {
        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeesEmailAddresses", "EmailAddresses")]
        public EntityCollection<EmailAddress> EmailAddresses
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<EmailAddress>("BrightPayModel.EmployeesEmailAddresses", "EmailAddresses");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<EmailAddress>("BrightPayModel.EmployeesEmailAddresses", "EmailAddresses", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeesEmergencyContacts", "EmergencyContacts")]
        public EntityCollection<EmergencyContact> EmergencyContacts
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<EmergencyContact>("BrightPayModel.EmployeesEmergencyContacts", "EmergencyContacts");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<EmergencyContact>("BrightPayModel.EmployeesEmergencyContacts", "EmergencyContacts", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeAttachmentOrder", "AttachmentOrder")]
        public EntityCollection<AttachmentOrder> AttachmentOrders
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AttachmentOrder>("BrightPayModel.EmployeeAttachmentOrder", "AttachmentOrder");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AttachmentOrder>("BrightPayModel.EmployeeAttachmentOrder", "AttachmentOrder", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeSharedParentalLeaveForAdoption", "SharedParentalLeaveForAdoption")]
        public EntityCollection<SharedParentalLeaveForAdoption> SharedParentalLeavesForAdoption
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<SharedParentalLeaveForAdoption>("BrightPayModel.EmployeeSharedParentalLeaveForAdoption", "SharedParentalLeaveForAdoption");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<SharedParentalLeaveForAdoption>("BrightPayModel.EmployeeSharedParentalLeaveForAdoption", "SharedParentalLeaveForAdoption", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeSharedParentalLeave", "SharedParentalLeave")]
        public EntityCollection<SharedParentalLeave> SharedParentalLeaves
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<SharedParentalLeave>("BrightPayModel.EmployeeSharedParentalLeave", "SharedParentalLeave");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<SharedParentalLeave>("BrightPayModel.EmployeeSharedParentalLeave", "SharedParentalLeave", value);
                }
            }
        }

        #endregion
    }
}
