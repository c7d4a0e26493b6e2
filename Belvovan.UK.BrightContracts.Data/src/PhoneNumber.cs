/*
 * Maps a phone-number row of the BrightContractsModel to an Entity Framework change-tracked object
 * with an Id key, owning EmployeeId, optional Type and Value strings and an IsPrimary flag. Scalar
 * setters skip equal values and wrap each write in changing and changed notifications. Setting
 * IsPrimary to true on a tracked number clears the flag on the same employee's other phone
 * numbers, so that employee keeps at most one primary number. The employee link is held by the
 * relationship manager under the EmployeePhoneNumber association.
 */
namespace Belvovan.UK.BrightContracts.Data
{
    using global::System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using Belvovan.Utilities;
    using System.Linq;
    using global::System.Runtime.Serialization;
    using System.Windows.Markup;
    using System.Xml.Serialization;

    #region PhoneNumber   
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightContractsModel", Name="PhoneNumber")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [Serializable()]
    public partial class PhoneNumber : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject, IPrimaryableEmployeeItem
    {

        private long _Id;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Equal values return early, so reassigning the current key raises no
                // notifications for the tracker.
                if (_Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private long _EmployeeId;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long EmployeeId
        {
            get
            {
                return _EmployeeId;
            }
            set
            {
                if (_EmployeeId != value)
                {
                    this.ReportPropertyChanging("EmployeeId");
                    _EmployeeId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployeeId");
                }
            }
        }
        private string _Type;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Type
        {
            get
            {
                return _Type;
            }
            set
            {
                if (_Type != value)
                {
                    this.ReportPropertyChanging("Type");
                    // Passing true allows null, matching IsNullable=true, so Type is free text
                    // that may be absent.
                    _Type = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Type");
                }
            }
        }
        private string _Value;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                if (_Value != value)
                {
                    this.ReportPropertyChanging("Value");
                    // Passing true allows null, so a number may be stored without a value.
                    _Value = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Value");
                }
            }
        }
        private bool _IsPrimary;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsPrimary
        {
            get
            {
                return _IsPrimary;
            }
            set
            {
                // The equality guard also ends the cascade: clearing another number that is
                // already false does nothing, and one that was true runs OnIsPrimaryChanged with
                // IsPrimary false, which changes nothing further.
                if (_IsPrimary != value)
                {
                    this.ReportPropertyChanging("IsPrimary");
                    _IsPrimary = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsPrimary");
                    // The cascade runs only after the changed notification, so the new value is
                    // already stored and tracked when the other numbers are cleared.
                    this.OnIsPrimaryChanged();
                }
            }
        }
        /// <summary>
        /// For example, with numbers A (primary) and B on one employee, setting B.IsPrimary to true
        /// sets A.IsPrimary to false; setting B back to false touches no other number, so the
        /// employee can be left with no primary number.
        /// </summary>
        private void OnIsPrimaryChanged()
        {
            // A detached number is not tracked by a context, so it returns without clearing
            // anything; a number set as primary before it is attached leaves other primary flags
            // as they are.
            if (EntityState == System.Data.Entity.EntityState.Detached)
                return;

            Employee employee = this.Employee;
            // With no related employee there are no sibling numbers to update.
            if (employee != null)
            {
                if (IsPrimary)
                {
                    // The filter compares references, so only this exact instance is skipped, and
                    // every other number in the employee's PhoneNumbers collection is set to
                    // false.
                    foreach (PhoneNumber item in employee.PhoneNumbers.Where(e => e != this))
                    {
                        item.IsPrimary = false;
                    }
                }
            }
        }

        /// <summary>
        /// XmlIgnore and SoapIgnore keep the related Employee out of XML and SOAP output, while
        /// DataMember still includes it in data-contract serialization.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "EmployeePhoneNumber", "Employee")]
        public Employee Employee
        {
            get
            {
                // Reads the Value of the EmployeePhoneNumber reference, which is null when it
                // holds no employee; OnIsPrimaryChanged relies on this to find the sibling
                // numbers.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightContractsModel.EmployeePhoneNumber", "Employee").Value;
            }
            set
            {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightContractsModel.EmployeePhoneNumber", "Employee").Value = value;
            }
        }

        [global::System.ComponentModel.BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightContractsModel.EmployeePhoneNumber", "Employee");
            }
            set
            {
                // A null assignment is ignored and leaves the current reference in place; a
                // non-null reference is passed to InitializeRelatedReference to attach it to this
                // entity.
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<Employee>("BrightContractsModel.EmployeePhoneNumber", "Employee", value);
                }
            }
        }
        #region IEntity Members

        /// <summary>
        /// The explicit implementation exposes the inherited Entity Framework tracking state
        /// through the interface, which OnIsPrimaryChanged also reads directly as EntityState.
        /// </summary>
        System.Data.Entity.EntityState IEntity.EntityState
        {
            get { return base.EntityState; }
        }

        #endregion IEntity Members
    }
    
    #endregion PhoneNumber
}
