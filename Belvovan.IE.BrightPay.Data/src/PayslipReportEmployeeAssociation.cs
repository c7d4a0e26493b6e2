/*
 * Entity Framework entity that pairs one payslip report with one employee, storing both keys as
 * non-nullable columns and exposing each side both as a navigation property and as its
 * EntityReference. Scalar setters report their changes to the context, and the navigation
 * properties read and write through the relationship manager rather than through fields.
 */
namespace Belvovan.IE.BrightPay.Data {
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// IsReference=true keeps object identity when the entity is serialized with data contracts.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PayslipReportEmployeeAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class PayslipReportEmployeeAssociation : EntityObject, IEntity {
        #region Primitive Properties
        /// <summary>
        /// Entity key; as with the other properties, StructuralObject.SetValidValue checks the
        /// value before it is stored.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id {
            get {
                return _Id;
            }
            // Unchanged values are ignored; changed ones are bracketed by ReportPropertyChanging
            // and ReportPropertyChanged so change tracking sees them.
            set {
                if (_Id != value) {
                    this.ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
        
        /// <summary>
        /// Not nullable: each association must name a report, and EmployeeId below must name an
        /// employee.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long PayslipReportId {
            get {
                return _PayslipReportId;
            }
            set {
                if (_PayslipReportId != value) {
                    this.ReportPropertyChanging("PayslipReportId");
                    _PayslipReportId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipReportId");
                }
            }
        }
        private long _PayslipReportId;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long EmployeeId {
            get {
                return _EmployeeId;
            }
            set {
                if (_EmployeeId != value) {
                    this.ReportPropertyChanging("EmployeeId");
                    _EmployeeId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployeeId");
                }
            }
        }
        private long _EmployeeId;

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// Reads or sets the related employee through the relationship manager; the getter returns
        /// null when none is related.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeePayslipReportEmployeeAssociation", "Employee")]
        public Employee Employee {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeePayslipReportEmployeeAssociation", "Employee").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeePayslipReportEmployeeAssociation", "Employee").Value = value;
            }
        }
        
        /// <summary>
        /// Gives direct access to the EntityReference, for example to load the employee explicitly;
        /// assigning null is ignored.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeePayslipReportEmployeeAssociation", "Employee");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeePayslipReportEmployeeAssociation", "Employee", value);
                }
            }
        }
        
        /// <summary>
        /// Same pattern as Employee, for the payslip report this association belongs to.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipReportPayslipReportEmployeeAssociation", "PayslipReport")]
        public PayslipReport Report {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PayslipReport>("BrightPayModel.PayslipReportPayslipReportEmployeeAssociation", "PayslipReport").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PayslipReport>("BrightPayModel.PayslipReportPayslipReportEmployeeAssociation", "PayslipReport").Value = value;
            }
        }
        
        /// <summary>
        /// As with EmployeeReference, a null assignment leaves the current reference unchanged.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PayslipReport> ReportReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PayslipReport>("BrightPayModel.PayslipReportPayslipReportEmployeeAssociation", "PayslipReport");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PayslipReport>("BrightPayModel.PayslipReportPayslipReportEmployeeAssociation", "PayslipReport", value);
                }
            }
        }
        #endregion

        /// <summary>
        /// Explicit IEntity implementation returning the state that EntityObject tracks.
        /// </summary>
        System.Data.Entity.EntityState IEntity.EntityState {
            get { return EntityState; }
        }
    }
}
