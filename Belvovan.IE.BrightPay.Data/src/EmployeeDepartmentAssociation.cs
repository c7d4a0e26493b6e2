/*
 * Entity Framework entity that ties one employee to one department with a weighting and a primary
 * flag. Each scalar setter raises change notifications only when the value actually differs.
 * Weighting changes then rebalance the sibling associations through
 * IDepartmentAssociationExtensions.UpdateOtherWeightings, and a true IsPrimary clears the flag on
 * the employee's other associations. The parameterless constructor subscribes to the navigation
 * references' AssociationChanged events, and the handler uses the cached _employee to rebalance
 * weightings as the association is added, detached or deleted. IsUpdating switches these reactions
 * off.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
    [Serializable]
    [EdmEntityType(NamespaceName = "BrightPayModel", Name = "EmployeeDepartmentAssociation")]
    [DataContract(IsReference = true)]
    public class EmployeeDepartmentAssociation : EntityObject, IPrimaryableEmployeeItem, IEmployeeItem, IEntity, IPayslipOrEmployeeDepartmentAssociation, IDepartmentAssociation, IHasCollectionTracking
    {
        private long _Id;
        private long _EmployeeId;
        private long _DepartmentId;
        private decimal _Weighting;
        private bool _IsPrimary;
        /// <summary>
        /// Employee last recorded by EmployeeReference_AssociationChanged. It is passed to
        /// UpdateOtherWeightings once the association is detached or deleted, when it is read from
        /// this field rather than from the Employee navigation.
        /// </summary>
        private Employee _employee;

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                // Equal values skip both the notifications and any follow-up work, so setting
                // Weighting to its current value does not trigger rebalancing.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long EmployeeId
        {
            get { return _EmployeeId; }
            set
            {
                if (_EmployeeId != value)
                {
                    ReportPropertyChanging("EmployeeId");
                    _EmployeeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeId");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long DepartmentId
        {
            get { return _DepartmentId; }
            set
            {
                if (_DepartmentId != value)
                {
                    ReportPropertyChanging("DepartmentId");
                    _DepartmentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DepartmentId");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Weighting
        {
            get { return _Weighting; }
            set
            {
                if (_Weighting != value)
                {
                    ReportPropertyChanging("Weighting");
                    _Weighting = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Weighting");
                    // Runs after the new value is stored and reported, so the update of the other
                    // weightings sees the new weighting.
                    OnWeightingChanged();
                }
            }
        }

        private void OnWeightingChanged()
        {
            // No rebalancing happens during bulk updates, for detached entities, or when no
            // employee is attached (Entity is null).
            if (IsUpdating || EntityState == System.Data.Entity.EntityState.Detached || Entity == null)
                return;

            IDepartmentAssociationExtensions.UpdateOtherWeightings(this, null);
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsPrimary
        {
            get { return _IsPrimary; }
            set
            {
                if (_IsPrimary != value)
                {
                    ReportPropertyChanging("IsPrimary");
                    _IsPrimary = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPrimary");
                    OnIsPrimaryChanged();
                }
            }
        }

        private void OnIsPrimaryChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Detached)
                return;

            // Only a change to true acts. Clearing the flag leaves the other associations
            // untouched, so an employee can end up with no primary department.
            if (Employee == null || !IsPrimary)
                return;

            // Example: A is primary and B.IsPrimary is set to true, so A.IsPrimary becomes false.
            // A's own OnIsPrimaryChanged then returns at the !IsPrimary check, so the loop does
            // not recurse.
            foreach (var employeeDepartmentAssociation in Employee.DepartmentAssociations.Where(e => !ReferenceEquals(e, this)))
            {
                employeeDepartmentAssociation.IsPrimary = false;
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "DepartmentsEmployeeDepartmentAssociations", "Departments")]
        public Department Department
        {
            // The reference is resolved through the RelationshipManager on every access. The
            // relationship and role names must match the EdmRelationshipNavigationProperty
            // attribute above.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentsEmployeeDepartmentAssociations", "Departments").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentsEmployeeDepartmentAssociations", "Departments").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Department> DepartmentReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentsEmployeeDepartmentAssociations", "Departments"); }
            set
            {
                // Null is ignored, so assigning null keeps the existing reference instead of
                // clearing it.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentsEmployeeDepartmentAssociations", "Departments", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeesEmployeeDepartmentAssociations", "Employees")]
        public Employee Employee
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeesEmployeeDepartmentAssociations", "Employees").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeesEmployeeDepartmentAssociations", "Employees").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Employee> EmployeeReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeesEmployeeDepartmentAssociations", "Employees"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeesEmployeeDepartmentAssociations", "Employees", value);
                }
            }
        }

        /// <summary>
        /// Owner used by the department-association extensions. It is null until an Employee is
        /// attached.
        /// </summary>
        public IEntityWithDepartmentAssociations Entity => Employee;

        public bool IsUpdating { get; set; }

        public bool IsUpdateSiblingsAfterDeleteEnabled { get; set; }

        /// <summary>
        /// Subscribes to the navigation change events. Without this call, the weighting bookkeeping
        /// in EmployeeReference_AssociationChanged never runs.
        /// </summary>
        public EmployeeDepartmentAssociation()
        {
            ((IHasCollectionTracking)this).InitializeCollectionTracking();
        }

        /// <summary>
        /// This overload sets only IsUpdating and does not call InitializeCollectionTracking, so no
        /// AssociationChanged handlers are attached for instances built this way.
        /// </summary>
        public EmployeeDepartmentAssociation(bool isUpdating)
        {
            IsUpdating = isUpdating;
        }

        void IHasCollectionTracking.InitializeCollectionTracking()
        {
            // A Department change only raises a property notification and causes no rebalancing.
            DepartmentReference.AssociationChanged += (s, a) => OnPropertyChanged("Department");
            EmployeeReference.AssociationChanged += EmployeeReference_AssociationChanged;
        }

        /// <summary>
        /// Acts according to EntityState. A Modified state, or an Unchanged state with an employee
        /// already cached, changes nothing.
        /// </summary>
        private void EmployeeReference_AssociationChanged(object sender, CollectionChangeEventArgs args)
        {
            if (IsUpdating)
                return;

            if (EntityState == System.Data.Entity.EntityState.Detached)
            {
                // After detaching, the cached employee's remaining associations are rebalanced and
                // the cache is cleared. With no cached employee there is nothing to do. Execution
                // then falls through, but none of the later state checks match Detached.
                if (_employee != null)
                {
                    IDepartmentAssociationExtensions.UpdateOtherWeightings(this, _employee);
                    _employee = null;
                }
                else
                {
                    return;
                }
            }

            // First sight of an Unchanged association only caches its employee, without
            // rebalancing.
            if (EntityState == System.Data.Entity.EntityState.Unchanged && _employee == null)
            {
                _employee = Employee;
                return;
            }

            if (EntityState == System.Data.Entity.EntityState.Added)
            {
                // A newly added association caches its employee and rebalances the other
                // weightings with a null second argument, the same call OnWeightingChanged makes.
                _employee = Employee;
                IDepartmentAssociationExtensions.UpdateOtherWeightings(this, null);
                return;
            }

            if (EntityState == System.Data.Entity.EntityState.Deleted)
            {
                // Deleting rebalances the siblings only when IsUpdateSiblingsAfterDeleteEnabled is
                // set. Otherwise the cached employee is kept.
                if (!IsUpdateSiblingsAfterDeleteEnabled)
                    return;

                IDepartmentAssociationExtensions.UpdateOtherWeightings(this, _employee);
                _employee = null;
            }
        }

        /// <summary>
        /// Explicit IEntity implementation that returns the EntityObject state tracked by Entity
        /// Framework.
        /// </summary>
        System.Data.Entity.EntityState IEntity.EntityState => base.EntityState;
    }
}
