using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.IE.BrightContracts.Data
{
    /// <summary>
    /// Entity for an employee: the personal details copied onto each new contract, the contracts
    /// themselves, and the handbook and privacy policy the employee last received.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BrightContracts", Name = "Employee")]
    [DataContract(IsReference = true)]
    public class Employee : EntityObject, IEntityWithId, IEntity
    {
        #region Primitive Properties

        private int _Id;

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int Id
        {
            get { return _Id; }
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

        private string _Guid;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Guid
        {
            get { return _Guid; }
            set
            {
                if (_Guid != value)
                {
                    ReportPropertyChanging("Guid");
                    _Guid = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Guid");
                }
            }
        }

        private string _Title;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Title
        {
            get { return _Title; }
            set
            {
                if (_Title != value)
                {
                    ReportPropertyChanging("Title");
                    _Title = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Title");
                }
            }
        }

        private string _Name;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    ReportPropertyChanging("Name");
                    _Name = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Name");
                }
            }
        }

        private string _MiddleName;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string MiddleName
        {
            get { return _MiddleName; }
            set
            {
                if (_MiddleName != value)
                {
                    ReportPropertyChanging("MiddleName");
                    _MiddleName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("MiddleName");
                }
            }
        }

        private string _Surname;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Surname
        {
            get { return _Surname; }
            set
            {
                if (_Surname != value)
                {
                    ReportPropertyChanging("Surname");
                    _Surname = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Surname");
                }
            }
        }

        private string _AddressLine1;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string AddressLine1
        {
            get { return _AddressLine1; }
            set
            {
                if (_AddressLine1 != value)
                {
                    ReportPropertyChanging("AddressLine1");
                    _AddressLine1 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine1");
                }
            }
        }

        private string _AddressLine2;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string AddressLine2
        {
            get { return _AddressLine2; }
            set
            {
                if (_AddressLine2 != value)
                {
                    ReportPropertyChanging("AddressLine2");
                    _AddressLine2 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine2");
                }
            }
        }

        private string _AddressLine3;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string AddressLine3
        {
            get { return _AddressLine3; }
            set
            {
                if (_AddressLine3 != value)
                {
                    ReportPropertyChanging("AddressLine3");
                    _AddressLine3 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine3");
                }
            }
        }

        private string _AddressLine4;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string AddressLine4
        {
            get { return _AddressLine4; }
            set
            {
                if (_AddressLine4 != value)
                {
                    ReportPropertyChanging("AddressLine4");
                    _AddressLine4 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine4");
                }
            }
        }

        private DateTime? _DateOfBirth;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? DateOfBirth
        {
            get { return _DateOfBirth; }
            set
            {
                if (_DateOfBirth != value)
                {
                    ReportPropertyChanging("DateOfBirth");
                    _DateOfBirth = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateOfBirth");
                }
            }
        }

        private int _GenderId;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int GenderId
        {
            get { return _GenderId; }
            set
            {
                if (_GenderId != value)
                {
                    ReportPropertyChanging("GenderId");
                    _GenderId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("GenderId");
                }
            }
        }

        private DateTime? _DateOfLeaving;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? DateOfLeaving
        {
            get { return _DateOfLeaving; }
            set
            {
                if (_DateOfLeaving != value)
                {
                    ReportPropertyChanging("DateOfLeaving");
                    _DateOfLeaving = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateOfLeaving");
                }
            }
        }

        private int? _CurrentContractId;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public int? CurrentContractId
        {
            get { return _CurrentContractId; }
            set
            {
                if (_CurrentContractId != value)
                {
                    ReportPropertyChanging("CurrentContractId");
                    _CurrentContractId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CurrentContractId");
                }
            }
        }

        private bool _IsFlagged;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsFlagged
        {
            get { return _IsFlagged; }
            set
            {
                if (_IsFlagged != value)
                {
                    ReportPropertyChanging("IsFlagged");
                    _IsFlagged = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFlagged");
                }
            }
        }

        private DateTime? _DateOfHandbook;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? DateOfHandbook
        {
            get { return _DateOfHandbook; }
            set
            {
                if (_DateOfHandbook != value)
                {
                    ReportPropertyChanging("DateOfHandbook");
                    _DateOfHandbook = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateOfHandbook");
                }
            }
        }

        private DateTime? _DateLastIgnoredHandbook;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? DateLastIgnoredHandbook
        {
            get { return _DateLastIgnoredHandbook; }
            set
            {
                if (_DateLastIgnoredHandbook != value)
                {
                    ReportPropertyChanging("DateLastIgnoredHandbook");
                    _DateLastIgnoredHandbook = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateLastIgnoredHandbook");
                }
            }
        }

        private bool _IsHandbookOutOfDate;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsHandbookOutOfDate
        {
            get { return _IsHandbookOutOfDate; }
            set
            {
                if (_IsHandbookOutOfDate != value)
                {
                    ReportPropertyChanging("IsHandbookOutOfDate");
                    _IsHandbookOutOfDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsHandbookOutOfDate");
                }
            }
        }

        private DateTime? _DateOfPrivacyPolicy;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? DateOfPrivacyPolicy
        {
            get { return _DateOfPrivacyPolicy; }
            set
            {
                if (_DateOfPrivacyPolicy != value)
                {
                    ReportPropertyChanging("DateOfPrivacyPolicy");
                    _DateOfPrivacyPolicy = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateOfPrivacyPolicy");
                }
            }
        }

        private DateTime? _DateLastIgnoredPrivacyPolicy;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? DateLastIgnoredPrivacyPolicy
        {
            get { return _DateLastIgnoredPrivacyPolicy; }
            set
            {
                if (_DateLastIgnoredPrivacyPolicy != value)
                {
                    ReportPropertyChanging("DateLastIgnoredPrivacyPolicy");
                    _DateLastIgnoredPrivacyPolicy = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateLastIgnoredPrivacyPolicy");
                }
            }
        }

        private bool _IsPrivacyPolicyOutOfDate;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsPrivacyPolicyOutOfDate
        {
            get { return _IsPrivacyPolicyOutOfDate; }
            set
            {
                if (_IsPrivacyPolicyOutOfDate != value)
                {
                    ReportPropertyChanging("IsPrivacyPolicyOutOfDate");
                    _IsPrivacyPolicyOutOfDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPrivacyPolicyOutOfDate");
                }
            }
        }

        #endregion

        #region Navigation Properties

        [XmlIgnore, SoapIgnore, DataMember]
        [EdmRelationshipNavigationProperty("BrightContracts", "EmployeeContract", "Contract")]
        public EntityCollection<Contract> Contracts
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Contract>("BrightContracts.EmployeeContract", "Contract"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Contract>("BrightContracts.EmployeeContract", "Contract", value);
                }
            }
        }

        [XmlIgnore, SoapIgnore, DataMember]
        [EdmRelationshipNavigationProperty("BrightContracts", "EmployeePhoneNumber", "PhoneNumber")]
        public EntityCollection<PhoneNumber> PhoneNumbers
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PhoneNumber>("BrightContracts.EmployeePhoneNumber", "PhoneNumber"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PhoneNumber>("BrightContracts.EmployeePhoneNumber", "PhoneNumber", value);
                }
            }
        }

        [XmlIgnore, SoapIgnore, DataMember]
        [EdmRelationshipNavigationProperty("BrightContracts", "EmployeeEmailAddress", "EmailAddress")]
        public EntityCollection<EmailAddress> EmailAddresses
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<EmailAddress>("BrightContracts.EmployeeEmailAddress", "EmailAddress"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<EmailAddress>("BrightContracts.EmployeeEmailAddress", "EmailAddress", value);
                }
            }
        }

        [XmlIgnore, SoapIgnore, DataMember]
        [EdmRelationshipNavigationProperty("BrightContracts", "GenderEmployee", "Gender")]
        public Gender Gender
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Gender>("BrightContracts.GenderEmployee", "Gender").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Gender>("BrightContracts.GenderEmployee", "Gender").Value = value; }
        }

        [Browsable(false), DataMember]
        public EntityReference<Gender> GenderReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Gender>("BrightContracts.GenderEmployee", "Gender"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Gender>("BrightContracts.GenderEmployee", "Gender", value);
                }
            }
        }

        /// <summary>
        /// The most recent current contract (CurrentContractId), or null.
        /// </summary>
        [XmlIgnore, SoapIgnore, DataMember]
        [EdmRelationshipNavigationProperty("BrightContracts", "EmployeeCurrentContract", "Contract")]
        public Contract CurrentContract
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Contract>("BrightContracts.EmployeeCurrentContract", "Contract").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Contract>("BrightContracts.EmployeeCurrentContract", "Contract").Value = value; }
        }

        [Browsable(false), DataMember]
        public EntityReference<Contract> CurrentContractReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Contract>("BrightContracts.EmployeeCurrentContract", "Contract"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Contract>("BrightContracts.EmployeeCurrentContract", "Contract", value);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Age in whole years today, or null without a date of birth.
        /// </summary>
        public int? GetAge()
        {
            if (!DateOfBirth.HasValue)
            {
                return null;
            }

            DateTime today = DateTime.Today;
            DateTime dateOfBirth = DateOfBirth.Value;
            int age = today.Year - dateOfBirth.Year;
            if (today.Month < dateOfBirth.Month || (today.Month == dateOfBirth.Month && today.Day < dateOfBirth.Day))
            {
                age--;
            }

            return age;
        }

        /// <summary>
        /// Points CurrentContract at the most recent current contract (none if no contract is
        /// current), then refreshes IsFlagged.
        /// </summary>
        public void UpdateCurrentContract()
        {
            Contract currentContract = Contracts.Where(e => e.IsCurrent && e.EntityState != System.Data.EntityState.Deleted).OrderByDescending(e => e.DateOfContract).FirstOrDefault();
            if (CurrentContract != currentContract)
            {
                CurrentContract = currentContract;
            }

            UpdateIsFlagged();
        }

        /// <summary>
        /// Deletes the employee with their contracts, phone numbers and e-mail addresses.
        /// </summary>
        public void Delete(Entities context)
        {
            // The employee and their current contract refer to each other: the reference is cleared
            // and saved first (with any other pending change), so that the deletes can be ordered.
            if (CurrentContract != null)
            {
                CurrentContract = null;
                context.SaveChanges();
            }

            foreach (Contract contract in Contracts.ToList())
            {
                contract.Delete();
            }

            foreach (PhoneNumber phoneNumber in PhoneNumbers.ToList())
            {
                context.DeleteObject(phoneNumber);
            }

            foreach (EmailAddress emailAddress in EmailAddresses.ToList())
            {
                context.DeleteObject(emailAddress);
            }

            context.DeleteObject(this);
        }

        /// <summary>
        /// An employee is flagged without a current contract or with a contract about to expire.
        /// </summary>
        public void UpdateIsFlagged()
        {
            IsFlagged = CurrentContract == null || Contracts.Any(e => e.IsExpiring && e.EntityState != System.Data.EntityState.Deleted);
        }

        #endregion

        System.Data.EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }
    }
}
