/*
 * Holds one part of the Employee entity on Entity Framework's EntityObject: starting cumulative
 * money and week totals, CSO fields, starter, leaver and payslip flags, a count, a compressed
 * binary blob and eight child collections. Every scalar setter writes its backing field only when
 * the value really changes, and wraps the write in change reports so the context's tracker and
 * property-change listeners see it. HasPayslips goes one step further and raises its own
 * HasPayslipsChanged event, but only while the entity is attached to a context. The collections
 * are not stored on the object; each getter fetches them from the entity's RelationshipManager by
 * relationship and role name.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    ///     Employee record
    /// </summary>
    public partial class Employee : EntityObject, INotifyAfterAdded, INotifyAfterDeleted, IEmployee
    {
        #region Primitive Properties

        /// <summary>
        /// Each scalar property below follows one pattern: the getter returns the backing field,
        /// and the setter does nothing unless the new value differs. On a real change it writes the
        /// field between ReportPropertyChanging and ReportPropertyChanged, so the tracker records
        /// it and PropertyChanging/PropertyChanged listeners are told. Because of the equality
        /// guard, assigning the current value again leaves an Unchanged entity Unchanged.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public global::Belvovan.IE.BrightPay.Data.PensionSchemeType StartingCumulativePensionSchemeType
        {
            get { return _StartingCumulativePensionSchemeType; }
            set
            {
                // Enum members are compared directly, so only a different member reaches the
                // change reports.
                if (_StartingCumulativePensionSchemeType != value)
                {
                    // ReportPropertyChanging runs before the field is written so the tracker can
                    // capture the value as it was before the change; moving it after the
                    // assignment would lose that original value.
                    ReportPropertyChanging("StartingCumulativePensionSchemeType");
                    // SetValidValue has no overload for this enum, so the value passes through as
                    // its int and is cast back; a member whose underlying value is 2 goes in as 2
                    // and comes out as that same member.
                    _StartingCumulativePensionSchemeType = (global::Belvovan.IE.BrightPay.Data.PensionSchemeType)StructuralObject.SetValidValue((int)value);
                    // Both report calls use the same literal as the property name; renaming the
                    // property means changing both strings with it.
                    ReportPropertyChanged("StartingCumulativePensionSchemeType");
                }
            }
        }

        /// <summary>
        /// The decimal amounts use the same guarded pattern. Decimal equality compares numeric
        /// value, not scale, so assigning 10.0m over a stored 10.00m counts as no change, is not
        /// reported, and the field keeps 10.00m.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeEmployeePension
        {
            get { return _StartingCumulativeEmployeePension; }
            set
            {
                if (_StartingCumulativeEmployeePension != value)
                {
                    ReportPropertyChanging("StartingCumulativeEmployeePension");
                    // For a decimal, SetValidValue returns the value it is given, so what is
                    // stored is exactly what was assigned, negatives and zero included.
                    _StartingCumulativeEmployeePension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeEmployeePension");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeEmployeeAdditionalVoluntaryPension
        {
            get { return _StartingCumulativeEmployeeAdditionalVoluntaryPension; }
            set
            {
                if (_StartingCumulativeEmployeeAdditionalVoluntaryPension != value)
                {
                    ReportPropertyChanging("StartingCumulativeEmployeeAdditionalVoluntaryPension");
                    _StartingCumulativeEmployeeAdditionalVoluntaryPension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeEmployeeAdditionalVoluntaryPension");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeEmployerPension
        {
            get { return _StartingCumulativeEmployerPension; }
            set
            {
                if (_StartingCumulativeEmployerPension != value)
                {
                    ReportPropertyChanging("StartingCumulativeEmployerPension");
                    _StartingCumulativeEmployerPension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeEmployerPension");
                }
            }
        }

        /// <summary>
        /// Employee and employer shares are separate columns; no setter here derives one from the
        /// other or keeps any total in step with them.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeEmployeeCwps
        {
            get { return _StartingCumulativeEmployeeCwps; }
            set
            {
                if (_StartingCumulativeEmployeeCwps != value)
                {
                    ReportPropertyChanging("StartingCumulativeEmployeeCwps");
                    _StartingCumulativeEmployeeCwps = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeEmployeeCwps");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeEmployerCwps
        {
            get { return _StartingCumulativeEmployerCwps; }
            set
            {
                if (_StartingCumulativeEmployerCwps != value)
                {
                    ReportPropertyChanging("StartingCumulativeEmployerCwps");
                    _StartingCumulativeEmployerCwps = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeEmployerCwps");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeEmployeeNeci
        {
            get { return _StartingCumulativeEmployeeNeci; }
            set
            {
                if (_StartingCumulativeEmployeeNeci != value)
                {
                    ReportPropertyChanging("StartingCumulativeEmployeeNeci");
                    _StartingCumulativeEmployeeNeci = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeEmployeeNeci");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeEmployerNeci
        {
            get { return _StartingCumulativeEmployerNeci; }
            set
            {
                if (_StartingCumulativeEmployerNeci != value)
                {
                    ReportPropertyChanging("StartingCumulativeEmployerNeci");
                    _StartingCumulativeEmployerNeci = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeEmployerNeci");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeNetPay
        {
            get { return _StartingCumulativeNetPay; }
            set
            {
                if (_StartingCumulativeNetPay != value)
                {
                    ReportPropertyChanging("StartingCumulativeNetPay");
                    _StartingCumulativeNetPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeNetPay");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeLpt
        {
            get { return _StartingCumulativeLpt; }
            set
            {
                if (_StartingCumulativeLpt != value)
                {
                    ReportPropertyChanging("StartingCumulativeLpt");
                    _StartingCumulativeLpt = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeLpt");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativePay
        {
            get { return _StartingCumulativePay; }
            set
            {
                if (_StartingCumulativePay != value)
                {
                    ReportPropertyChanging("StartingCumulativePay");
                    _StartingCumulativePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativePay");
                }
            }
        }

        /// <summary>
        /// Stored as assigned; it is not recomputed when the pay or employer amounts above change.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeCostToEmployer
        {
            get { return _StartingCumulativeCostToEmployer; }
            set
            {
                if (_StartingCumulativeCostToEmployer != value)
                {
                    ReportPropertyChanging("StartingCumulativeCostToEmployer");
                    _StartingCumulativeCostToEmployer = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeCostToEmployer");
                }
            }
        }

        /// <summary>
        /// A required int count of weeks; SetValidValue passes any int through, so the range is not
        /// checked here.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int StartingCumulativeInsurableWeeks
        {
            get { return _StartingCumulativeInsurableWeeks; }
            set
            {
                if (_StartingCumulativeInsurableWeeks != value)
                {
                    ReportPropertyChanging("StartingCumulativeInsurableWeeks");
                    _StartingCumulativeInsurableWeeks = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeInsurableWeeks");
                }
            }
        }

        /// <summary>
        /// IsNullable = true matches the nullable enum type, so null is a legal stored value for
        /// this column as well as any member.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public global::Belvovan.IE.BrightPay.Data.CsoRole? CsoRole
        {
            get { return _CsoRole; }
            set
            {
                // The comparison is lifted over the nullable types: null against null counts as
                // equal and is not reported, while null against a member, or a member against
                // null, is a change.
                if (_CsoRole != value)
                {
                    ReportPropertyChanging("CsoRole");
                    // Casting to int? keeps null as null through SetValidValue and turns a member
                    // into its integer, which is cast back to the nullable enum.
                    _CsoRole = (global::Belvovan.IE.BrightPay.Data.CsoRole?)StructuralObject.SetValidValue((int?)value);
                    ReportPropertyChanged("CsoRole");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public global::Belvovan.IE.BrightPay.Data.CsoJobType? CsoJobType
        {
            get { return _CsoJobType; }
            set
            {
                if (_CsoJobType != value)
                {
                    ReportPropertyChanging("CsoJobType");
                    _CsoJobType = (global::Belvovan.IE.BrightPay.Data.CsoJobType?)StructuralObject.SetValidValue((int?)value);
                    ReportPropertyChanged("CsoJobType");
                }
            }
        }

        /// <summary>
        /// A required decimal, so fractional hours such as 37.5 are kept exactly, and it cannot
        /// hold null the way the two CSO enums above can.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal CsoHoursPerWeek
        {
            get { return _CsoHoursPerWeek; }
            set
            {
                if (_CsoHoursPerWeek != value)
                {
                    ReportPropertyChanging("CsoHoursPerWeek");
                    _CsoHoursPerWeek = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CsoHoursPerWeek");
                }
            }
        }

        /// <summary>
        /// Boolean flags use the same guard; assigning true over true raises no change report.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool CsoIsMinimumWage
        {
            get { return _CsoIsMinimumWage; }
            set
            {
                if (_CsoIsMinimumWage != value)
                {
                    ReportPropertyChanging("CsoIsMinimumWage");
                    _CsoIsMinimumWage = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CsoIsMinimumWage");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool CsoIsExcluded
        {
            get { return _CsoIsExcluded; }
            set
            {
                if (_CsoIsExcluded != value)
                {
                    ReportPropertyChanging("CsoIsExcluded");
                    _CsoIsExcluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CsoIsExcluded");
                }
            }
        }

        /// <summary>
        /// IsStarter and IsLeaver are independent columns; setting one leaves the other untouched,
        /// so both can be true at once.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsStarter
        {
            get { return _IsStarter; }
            set
            {
                if (_IsStarter != value)
                {
                    ReportPropertyChanging("IsStarter");
                    _IsStarter = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsStarter");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsLeaver
        {
            get { return _IsLeaver; }
            set
            {
                if (_IsLeaver != value)
                {
                    ReportPropertyChanging("IsLeaver");
                    _IsLeaver = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsLeaver");
                }
            }
        }

        /// <summary>
        /// True if one or more payslips are found for this employee
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool HasPayslips
        {
            get { return _HasPayslips; }
            set
            {
                if (_HasPayslips != value)
                {
                    ReportPropertyChanging("HasPayslips");
                    _HasPayslips = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HasPayslips");
                    // Called last, and only on a real change, so by the time HasPayslipsChanged
                    // fires the field already holds the new value and PropertyChanged has already
                    // been raised.
                    OnHasPayslipsChanged();
                }
            }
        }

        /// <summary>
        /// Raises HasPayslipsChanged, with this employee as sender and no event data, but only when
        /// the entity belongs to a context.
        /// </summary>
        private void OnHasPayslipsChanged()
        {
            // A new object that has not been added, or one taken out of its context, is Detached
            // and raises nothing. A change made in that state is not replayed once the entity is
            // attached later.
            if (EntityState == EntityState.Detached)
                return;
            // With no handler subscribed the event field is null and nothing is raised.
            if (HasPayslipsChanged != null)
                HasPayslipsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// True if one or more closed payslips are found for this employee
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool HasClosedPayslips
        {
            // Unlike HasPayslips, this setter raises no extra event; only the standard change
            // reports run.
            get { return _HasClosedPayslips; }
            set
            {
                if (_HasClosedPayslips != value)
                {
                    ReportPropertyChanging("HasClosedPayslips");
                    _HasClosedPayslips = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HasClosedPayslips");
                }
            }
        }

        /// <summary>
        /// True if only closed payslips are found for this employee
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool HasOnlyClosedPayslips
        {
            // Setting this flag does not touch HasPayslips or HasClosedPayslips; each of the three
            // flags is stored and reported on its own, so callers must keep them consistent.
            get { return _HasOnlyClosedPayslips; }
            set
            {
                if (_HasOnlyClosedPayslips != value)
                {
                    ReportPropertyChanging("HasOnlyClosedPayslips");
                    _HasOnlyClosedPayslips = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HasOnlyClosedPayslips");
                }
            }
        }

        /// <summary>
        /// A required int; any int, zero and negatives included, is accepted, and only a changed
        /// count is reported.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int NumberOfUnsentExpenses
        {
            get { return _NumberOfUnsentExpenses; }
            set
            {
                if (_NumberOfUnsentExpenses != value)
                {
                    ReportPropertyChanging("NumberOfUnsentExpenses");
                    _NumberOfUnsentExpenses = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfUnsentExpenses");
                }
            }
        }

        /// <summary>
        /// Nullable binary column, so null is a valid value as well as an empty or filled array.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public byte[] CompressedImportedPayslipData
        {
            get { return StructuralObject.GetValidValue(_CompressedImportedPayslipData); }
            set
            {
                // Arrays are compared by content through BinaryEquals, not by reference. A new
                // array holding the same bytes as the stored one is not reported, while a
                // different length or any differing byte is; two nulls count as equal.
                if (!StructuralObject.BinaryEquals(_CompressedImportedPayslipData, value))
                {
                    ReportPropertyChanging("CompressedImportedPayslipData");
                    // The second argument marks the value as nullable, matching IsNullable = true,
                    // so a null array is stored rather than rejected.
                    _CompressedImportedPayslipData = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CompressedImportedPayslipData");
                }
            }
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Each navigation property below exposes one child collection. The getter asks the
        /// RelationshipManager for it by the qualified relationship name (model namespace plus
        /// association) and the target role name, which must agree with this attribute. XmlIgnore
        /// and SoapIgnore keep the collection out of XML and SOAP serialization, while DataMember
        /// keeps it in data-contract serialization.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeeAccommodation", "Accommodation")]
        public EntityCollection<Accommodation> Accommodations
        {
            get
            {
                // The collection returned is the live related collection for this employee, so
                // adding an item to it adds a child under this relationship.
                return
                    ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Accommodation>(
                        "BrightPayModel.EmployeeAccommodation", "Accommodation");
            }
            set
            {
                // Assigning null is ignored and the current collection stays in place. A non-null
                // collection is handed to InitializeRelatedCollection, which attaches it to this
                // employee under the same relationship and role.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection(
                        "BrightPayModel.EmployeeAccommodation", "Accommodation", value);
                }
            }
        }

        /// <summary>
        /// Same lookup and null-ignoring setter, over the EmployeeAdoptionLeave association.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeeAdoptionLeave", "AdoptionLeave")]
        public EntityCollection<AdoptionLeave> AdoptionLeaves
        {
            get
            {
                return
                    ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdoptionLeave>(
                        "BrightPayModel.EmployeeAdoptionLeave", "AdoptionLeave");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection(
                        "BrightPayModel.EmployeeAdoptionLeave", "AdoptionLeave", value);
                }
            }
        }

        /// <summary>
        /// The role name spans two lines here, but it is the same literal as in the setter and the
        /// attribute; all three must change together.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeeAnnualBenefitableItem", "AnnualBenefitableItem")]
        public EntityCollection<AnnualBenefitableItem> AnnualBenefitableItems
        {
            get
            {
                return
                    ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<
                        AnnualBenefitableItem>("BrightPayModel.EmployeeAnnualBenefitableItem",
                                               "AnnualBenefitableItem");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection(
                        "BrightPayModel.EmployeeAnnualBenefitableItem", "AnnualBenefitableItem", value);
                }
            }
        }

        /// <summary>
        /// Daily rates use the singular association and role naming of the collections above.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeeDailyRate", "DailyRate")]
        public EntityCollection<DailyRate> DailyRates
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager
                    .GetRelatedCollection<DailyRate>("BrightPayModel.EmployeeDailyRate", "DailyRate");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection(
                        "BrightPayModel.EmployeeDailyRate", "DailyRate", value);
                }
            }
        }

        /// <summary>
        /// This association and role are named EmployeesDays and Days, with a plural prefix unlike
        /// the earlier ones; the getter, setter and attribute strings must all match it exactly.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeesDays", "Days")]
        public EntityCollection<Day> Days
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Day>("BrightPayModel.EmployeesDays", "Days"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.EmployeesDays", "Days", value);
                }
            }
        }

        /// <summary>
        /// The property is DepartmentAssociations, but the lookup uses the role name
        /// EmployeeDepartmentAssociations. Renaming the property does not require changing these
        /// strings, while renaming the role does.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeesEmployeeDepartmentAssociations", "EmployeeDepartmentAssociations")]
        public EntityCollection<EmployeeDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return
                    ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<
                        EmployeeDepartmentAssociation>("BrightPayModel.EmployeesEmployeeDepartmentAssociations", "EmployeeDepartmentAssociations");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection(
                        "BrightPayModel.EmployeesEmployeeDepartmentAssociations", "EmployeeDepartmentAssociations", value);
                }
            }
        }

        /// <summary>
        /// Uses the same plural Employees prefix as Days, for both the association and the role.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeesEmailAddresses", "EmailAddresses")]
        public EntityCollection<EmailAddress> EmailAddresses
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<EmailAddress>("BrightPayModel.EmployeesEmailAddresses", "EmailAddresses"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.EmployeesEmailAddresses", "EmailAddresses", value);
                }
            }
        }

        /// <summary>
        /// Last collection. Like the others, its setter ignores null and its getter returns the
        /// live related collection.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeesEmergencyContacts", "EmergencyContacts")]
        public EntityCollection<EmergencyContact> EmergencyContacts
        {
            get
            {
                return
                    ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<EmergencyContact>("BrightPayModel.EmployeesEmergencyContacts", "EmergencyContacts");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.EmployeesEmergencyContacts", "EmergencyContacts", value);
                }
            }
        }

        #endregion
    }
}
