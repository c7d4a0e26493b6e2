/*
 * Defines an Entity Framework entity for one email address of an employee. Each scalar setter
 * reports changes to the change tracker, and the Employee link is read and written through the
 * relationship manager instead of a stored field. Setting IsPrimary to true on an attached address
 * clears the flag on the other addresses in its employee's EmailAddresses collection. EmployeeId
 * holds the key value alongside that navigation reference.
 */
namespace Belvovan.IE.BrightContracts.Data
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    [EdmEntityTypeAttribute(NamespaceName="BrightContracts", Name="EmailAddress")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class EmailAddress : EntityObject, IPrimaryableEmployeeItem, IEmployeeItem, IEntityWithId, IEntity
    {
        #region Primitive Properties
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // Equal values skip the notifications, so assigning the current value does not
                // mark the entity modified.
                if (this._Id != value)
                {
                    // Changing must come before the write and Changed after it, so change tracking
                    // sees both the old and the new value.
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private int _Id;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int EmployeeId
        {
            get
            {
                return this._EmployeeId;
            }
            set
            {
                if (this._EmployeeId != value)
                {
                    this.ReportPropertyChanging("EmployeeId");
                    this._EmployeeId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployeeId");
                }
            }
        }
        private int _EmployeeId;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                if (this._Type != value)
                {
                    this.ReportPropertyChanging("Type");
                    // The true argument lets SetValidValue accept null, matching IsNullable=true
                    // on this property.
                    this._Type = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Type");
                }
            }
        }
        private string _Type;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                if (this._Value != value)
                {
                    this.ReportPropertyChanging("Value");
                    this._Value = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Value");
                }
            }
        }
        private string _Value;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsPrimary
        {
            get
            {
                return this._IsPrimary;
            }
            set
            {
                if (this._IsPrimary != value)
                {
                    this.ReportPropertyChanging("IsPrimary");
                    this._IsPrimary = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsPrimary");
                    // Runs only after the new value is stored and reported, so the handler reads
                    // the updated IsPrimary.
                    OnIsPrimaryChanged();
                }
            }
        }
        private bool _IsPrimary;

        void OnIsPrimaryChanged()
        {
            // Detached entities, such as ones not yet added to a context, skip the cascade
            // entirely.
            if (EntityState == System.Data.EntityState.Detached) return;
            if (Employee == null || !IsPrimary) return;
            // Each sibling set to false re-enters its own setter, and its handler returns at the
            // IsPrimary check, so the cascade stops after one level. Example: with A primary and B
            // not, setting B to true sets A to false, and A's handler returns at once.
            foreach (EmailAddress emailAddress in Employee.EmailAddresses.Where( e => e != this))
                emailAddress.IsPrimary = false;
        }

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// Left out of XML and SOAP serialization but still a data contract member; the getter
        /// returns the reference's Value, which is null when the reference holds no employee.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContracts", "EmployeeEmailAddress", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightContracts.EmployeeEmailAddress", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightContracts.EmployeeEmailAddress", "Employee").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightContracts.EmployeeEmailAddress", "Employee");
            }
            set
            {
                // A null assignment is ignored, leaving the existing reference in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightContracts.EmployeeEmailAddress", "Employee", value);
                }
            }
        }

        #endregion

        #region IEntity Members

        /// <summary>
        /// Explicit implementation gives code that works through IEntity the EntityObject state
        /// without adding a public member.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }

        #endregion
    }
}
