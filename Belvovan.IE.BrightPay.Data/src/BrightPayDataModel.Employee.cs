/*
 * Declares part of the Employee entity as a block of non-nullable decimal and integer scalar
 * properties that the Entity Framework object layer maps and tracks. Each property keeps its value
 * in a backing field and sends every real change through the same three steps: announce the
 * change, store the value through StructuralObject.SetValidValue, then announce that the change is
 * done. The announcements come from EntityObject, so the object context can mark the entity
 * modified and INotifyPropertyChanging/INotifyPropertyChanged listeners can react. The DataMember
 * attributes also put each value into data-contract serialization, so the property names are part
 * of the serialized shape.
 */
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.IE.Workings;
using Belvovan.Utilities;
using Belvovan.Utilities.Importing;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Employee : EntityObject, INotifyAfterAdded, INotifyAfterDeleted, IEmployee, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IPayslipOrEmployee, Belvovan.IE.Workings.IPayslipOrEmployee, IEntityWithContext, IEntityWithDepartmentAssociations, IEntity, IEntityWithHourlyRate, IEntityWithDailyRate, IEntityWithHourlyRates, IEntityWithDailyRates, IOnAdding, IOnSaving, IOnReverting, IHasCollectionTracking, IUpdateableImportable, IImportable, IBankPayee
    {
        #region Primitive Properties

        /// <summary>
        /// Maps this property as a scalar that is not part of the entity key and may not be null;
        /// the CLR type is decimal, a value type, so it could not hold a null anyway.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal PreviousEmploymentPayeablePay
        {
            // The getter returns the backing field directly, with no calculation, so reading the
            // value never raises a change notification.
            get { return _PreviousEmploymentPayeablePay; }
            set
            {
                // Assigning the value already held returns without any notification, so the entity
                // is not marked modified. Decimal equality is numeric: if the field holds 100.0m
                // and 100.00m is assigned, they compare equal and the stored value keeps its old
                // scale of 100.0m.
                if (_PreviousEmploymentPayeablePay != value)
                {
                    // The changing notice must come before the assignment so the change tracker
                    // and listeners can still read the old value; swapping the order would report
                    // the new value as the original one.
                    ReportPropertyChanging("PreviousEmploymentPayeablePay");
                    // For a non-nullable value type, SetValidValue returns its argument unchanged,
                    // so 1500.50m is stored as 1500.50m; no rounding, sign check or range check
                    // happens here.
                    _PreviousEmploymentPayeablePay = StructuralObject.SetValidValue(value);
                    // The changed notice comes after the store, so a handler that reads the
                    // property sees the new value. The string must match the property name
                    // exactly, because it is the name the tracker and listeners receive.
                    ReportPropertyChanged("PreviousEmploymentPayeablePay");
                }
            }
        }

        /// <summary>
        /// Like every property in this block, this one is stored on its own; setting it does not
        /// recalculate or check PreviousEmploymentPayeablePay or any other related amount.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal PreviousEmploymentPaye
        {
            get { return _PreviousEmploymentPaye; }
            set
            {
                // If both this value and the assigned value are 0m, no events fire, so setting a
                // never-changed property to zero has no effect on tracking.
                if (_PreviousEmploymentPaye != value)
                {
                    // If a PropertyChanging handler throws, the exception leaves the setter before
                    // the next line runs, so the field keeps its old value.
                    ReportPropertyChanging("PreviousEmploymentPaye");
                    _PreviousEmploymentPaye = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreviousEmploymentPaye");
                }
            }
        }

        /// <summary>
        /// DataMember has no Name here, so the serialized member name is the property name;
        /// renaming the property changes the serialized contract.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal PreviousEmploymentUscablePay
        {
            get { return _PreviousEmploymentUscablePay; }
            set
            {
                // The comparison runs against the backing field, not the getter, which is the same
                // value here because the getter adds no logic.
                if (_PreviousEmploymentUscablePay != value)
                {
                    ReportPropertyChanging("PreviousEmploymentUscablePay");
                    // A negative amount such as -25.00m passes through SetValidValue and is stored
                    // as given.
                    _PreviousEmploymentUscablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreviousEmploymentUscablePay");
                }
            }
        }

        /// <summary>
        /// EdmScalarProperty matches this CLR property to the conceptual model by its name, so the
        /// name must stay in step with the model's property name.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal PreviousEmploymentUsc
        {
            get { return _PreviousEmploymentUsc; }
            set
            {
                if (_PreviousEmploymentUsc != value)
                {
                    // Each property announces only its own name, so setting several properties one
                    // after another raises a separate changing/changed pair for each.
                    ReportPropertyChanging("PreviousEmploymentUsc");
                    _PreviousEmploymentUsc = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreviousEmploymentUsc");
                }
            }
        }

        /// <summary>
        /// This property and PreviousEmploymentAsc are independent fields; nothing in this code
        /// keeps any ratio or total between them.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal PreviousEmploymentAscablePay
        {
            get { return _PreviousEmploymentAscablePay; }
            set
            {
                if (_PreviousEmploymentAscablePay != value)
                {
                    ReportPropertyChanging("PreviousEmploymentAscablePay");
                    _PreviousEmploymentAscablePay = StructuralObject.SetValidValue(value);
                    // If a PropertyChanged handler throws, the new value has already been stored,
                    // so the property keeps the new value even though other handlers may not have
                    // run.
                    ReportPropertyChanged("PreviousEmploymentAscablePay");
                }
            }
        }

        /// <summary>
        /// Non-nullable in both the model and the CLR type, so a source with no value must supply a
        /// number such as 0m before it is assigned here.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal PreviousEmploymentAsc
        {
            get { return _PreviousEmploymentAsc; }
            set
            {
                if (_PreviousEmploymentAsc != value)
                {
                    ReportPropertyChanging("PreviousEmploymentAsc");
                    _PreviousEmploymentAsc = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreviousEmploymentAsc");
                }
            }
        }

        /// <summary>
        /// Stored as decimal rather than int, so a fractional count such as 2.5 is kept exactly.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal PreviousEmploymentSspAllowedDays
        {
            get { return _PreviousEmploymentSspAllowedDays; }
            set
            {
                // With decimal, 3m and 3.0m compare equal, so assigning either when the other is
                // held raises no notification.
                if (_PreviousEmploymentSspAllowedDays != value)
                {
                    ReportPropertyChanging("PreviousEmploymentSspAllowedDays");
                    _PreviousEmploymentSspAllowedDays = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreviousEmploymentSspAllowedDays");
                }
            }
        }

        /// <summary>
        /// The one int property in this block, so it holds whole numbers only and has no
        /// decimal-scale effects in the equality check.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int PreviousEmploymentEmergencyWeeks
        {
            get { return _PreviousEmploymentEmergencyWeeks; }
            set
            {
                // Integer comparison is exact, so any different value, including a change from 0
                // to 1, causes the full changing, store and changed sequence.
                if (_PreviousEmploymentEmergencyWeeks != value)
                {
                    ReportPropertyChanging("PreviousEmploymentEmergencyWeeks");
                    // SetValidValue also returns an int argument unchanged; values outside the
                    // usual range, such as a negative count, are accepted.
                    _PreviousEmploymentEmergencyWeeks = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreviousEmploymentEmergencyWeeks");
                }
            }
        }

        /// <summary>
        /// This property and StartingCumulativeMaternityBenefitTopUp are separate fields; neither
        /// setter reads or adjusts the other.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeMaternityBenefit
        {
            get { return _StartingCumulativeMaternityBenefit; }
            set
            {
                if (_StartingCumulativeMaternityBenefit != value)
                {
                    ReportPropertyChanging("StartingCumulativeMaternityBenefit");
                    _StartingCumulativeMaternityBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeMaternityBenefit");
                }
            }
        }

        /// <summary>
        /// Setting only this TopUp value leaves the matching base amount unchanged; any combined
        /// figure has to be formed by the code that reads both.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeMaternityBenefitTopUp
        {
            get { return _StartingCumulativeMaternityBenefitTopUp; }
            set
            {
                if (_StartingCumulativeMaternityBenefitTopUp != value)
                {
                    ReportPropertyChanging("StartingCumulativeMaternityBenefitTopUp");
                    _StartingCumulativeMaternityBenefitTopUp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeMaternityBenefitTopUp");
                }
            }
        }

        /// <summary>
        /// Same mapping and serialization attributes as the other properties, so it is persisted,
        /// tracked and serialized under its own name.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativePaternityBenefit
        {
            get { return _StartingCumulativePaternityBenefit; }
            set
            {
                if (_StartingCumulativePaternityBenefit != value)
                {
                    ReportPropertyChanging("StartingCumulativePaternityBenefit");
                    _StartingCumulativePaternityBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativePaternityBenefit");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativePaternityBenefitTopUp
        {
            get { return _StartingCumulativePaternityBenefitTopUp; }
            set
            {
                if (_StartingCumulativePaternityBenefitTopUp != value)
                {
                    // The changing and changed notices both use the same literal; if only one were
                    // edited during a rename, listeners would see mismatched names.
                    ReportPropertyChanging("StartingCumulativePaternityBenefitTopUp");
                    _StartingCumulativePaternityBenefitTopUp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativePaternityBenefitTopUp");
                }
            }
        }

        /// <summary>
        /// The equality guard means reloading or reassigning an unchanged adoption amount does not
        /// dirty the entity.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeAdoptionBenefit
        {
            get { return _StartingCumulativeAdoptionBenefit; }
            set
            {
                if (_StartingCumulativeAdoptionBenefit != value)
                {
                    ReportPropertyChanging("StartingCumulativeAdoptionBenefit");
                    _StartingCumulativeAdoptionBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeAdoptionBenefit");
                }
            }
        }

        /// <summary>
        /// The TopUp field is checked and stored on its own; assigning it never fires a
        /// notification for StartingCumulativeAdoptionBenefit.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeAdoptionBenefitTopUp
        {
            get { return _StartingCumulativeAdoptionBenefitTopUp; }
            set
            {
                if (_StartingCumulativeAdoptionBenefitTopUp != value)
                {
                    ReportPropertyChanging("StartingCumulativeAdoptionBenefitTopUp");
                    _StartingCumulativeAdoptionBenefitTopUp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeAdoptionBenefitTopUp");
                }
            }
        }

        /// <summary>
        /// Decimal keeps up to 28–29 significant digits, so amounts such as 12345.67m are stored
        /// without the binary rounding a double would add.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeParentsBenefit
        {
            get { return _StartingCumulativeParentsBenefit; }
            set
            {
                if (_StartingCumulativeParentsBenefit != value)
                {
                    ReportPropertyChanging("StartingCumulativeParentsBenefit");
                    _StartingCumulativeParentsBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeParentsBenefit");
                }
            }
        }

        /// <summary>
        /// A value of 0m here does not clear or reset StartingCumulativeParentsBenefit; the two are
        /// set independently.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeParentsBenefitTopUp
        {
            get { return _StartingCumulativeParentsBenefitTopUp; }
            set
            {
                if (_StartingCumulativeParentsBenefitTopUp != value)
                {
                    ReportPropertyChanging("StartingCumulativeParentsBenefitTopUp");
                    _StartingCumulativeParentsBenefitTopUp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeParentsBenefitTopUp");
                }
            }
        }

        /// <summary>
        /// Like the other starting amounts, this is a plain stored value; the setter does not
        /// derive it from any other property.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeNotionalPay
        {
            get { return _StartingCumulativeNotionalPay; }
            set
            {
                if (_StartingCumulativeNotionalPay != value)
                {
                    ReportPropertyChanging("StartingCumulativeNotionalPay");
                    _StartingCumulativeNotionalPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeNotionalPay");
                }
            }
        }

        /// <summary>
        /// The guard compares numerically, so changing 50m to 50.00m for display reasons would not
        /// mark the entity modified.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeMedicalInsurance
        {
            get { return _StartingCumulativeMedicalInsurance; }
            set
            {
                if (_StartingCumulativeMedicalInsurance != value)
                {
                    ReportPropertyChanging("StartingCumulativeMedicalInsurance");
                    _StartingCumulativeMedicalInsurance = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeMedicalInsurance");
                }
            }
        }

        /// <summary>
        /// Persisted and serialized like the amounts around it; no extra logic distinguishes it
        /// from them.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeShareBasedRemuneration
        {
            get { return _StartingCumulativeShareBasedRemuneration; }
            set
            {
                if (_StartingCumulativeShareBasedRemuneration != value)
                {
                    ReportPropertyChanging("StartingCumulativeShareBasedRemuneration");
                    _StartingCumulativeShareBasedRemuneration = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeShareBasedRemuneration");
                }
            }
        }

        /// <summary>
        /// Setting this gross amount does not update any of the other StartingCumulative amounts
        /// that follow; each has its own setter.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeGrossPay
        {
            get { return _StartingCumulativeGrossPay; }
            set
            {
                if (_StartingCumulativeGrossPay != value)
                {
                    ReportPropertyChanging("StartingCumulativeGrossPay");
                    _StartingCumulativeGrossPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeGrossPay");
                }
            }
        }

        /// <summary>
        /// This amount and StartingCumulativePaye form an independent pair; for example, setting
        /// StartingCumulativePaye to 300m leaves this value untouched.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativePayeablePay
        {
            get { return _StartingCumulativePayeablePay; }
            set
            {
                if (_StartingCumulativePayeablePay != value)
                {
                    ReportPropertyChanging("StartingCumulativePayeablePay");
                    _StartingCumulativePayeablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativePayeablePay");
                }
            }
        }

        /// <summary>
        /// Uses the same change-tracking order as every other setter here, so the old value is
        /// still visible while the changing notice is raised.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativePaye
        {
            get { return _StartingCumulativePaye; }
            set
            {
                if (_StartingCumulativePaye != value)
                {
                    ReportPropertyChanging("StartingCumulativePaye");
                    _StartingCumulativePaye = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativePaye");
                }
            }
        }

        /// <summary>
        /// A separate field from StartingCumulativeUsc; no consistency rule between the two is
        /// enforced on assignment.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeUscablePay
        {
            get { return _StartingCumulativeUscablePay; }
            set
            {
                if (_StartingCumulativeUscablePay != value)
                {
                    ReportPropertyChanging("StartingCumulativeUscablePay");
                    _StartingCumulativeUscablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeUscablePay");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeUsc
        {
            get { return _StartingCumulativeUsc; }
            set
            {
                if (_StartingCumulativeUsc != value)
                {
                    ReportPropertyChanging("StartingCumulativeUsc");
                    _StartingCumulativeUsc = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeUsc");
                }
            }
        }

        /// <summary>
        /// The employee and employer figures that follow are four separate fields; setting the
        /// employee pay amount does not copy it to StartingCumulativeEmployerPrsiablePay.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeEmployeePrsiablePay
        {
            get { return _StartingCumulativeEmployeePrsiablePay; }
            set
            {
                if (_StartingCumulativeEmployeePrsiablePay != value)
                {
                    ReportPropertyChanging("StartingCumulativeEmployeePrsiablePay");
                    _StartingCumulativeEmployeePrsiablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeEmployeePrsiablePay");
                }
            }
        }

        /// <summary>
        /// An assignment equal to the current value, including 0m when the field is still zero,
        /// raises no notifications.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeEmployeePrsi
        {
            get { return _StartingCumulativeEmployeePrsi; }
            set
            {
                if (_StartingCumulativeEmployeePrsi != value)
                {
                    ReportPropertyChanging("StartingCumulativeEmployeePrsi");
                    _StartingCumulativeEmployeePrsi = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeEmployeePrsi");
                }
            }
        }

        /// <summary>
        /// Independent of StartingCumulativeEmployeePrsiablePay even when both should hold the same
        /// amount; callers must set each one.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeEmployerPrsiablePay
        {
            get { return _StartingCumulativeEmployerPrsiablePay; }
            set
            {
                if (_StartingCumulativeEmployerPrsiablePay != value)
                {
                    ReportPropertyChanging("StartingCumulativeEmployerPrsiablePay");
                    _StartingCumulativeEmployerPrsiablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeEmployerPrsiablePay");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeEmployerPrsi
        {
            get { return _StartingCumulativeEmployerPrsi; }
            set
            {
                if (_StartingCumulativeEmployerPrsi != value)
                {
                    ReportPropertyChanging("StartingCumulativeEmployerPrsi");
                    _StartingCumulativeEmployerPrsi = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeEmployerPrsi");
                }
            }
        }

        /// <summary>
        /// Declared in the same form as the matching PreviousEmploymentAscablePay, but the two are
        /// stored separately and neither setter reads the other.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeAscablePay
        {
            get { return _StartingCumulativeAscablePay; }
            set
            {
                if (_StartingCumulativeAscablePay != value)
                {
                    ReportPropertyChanging("StartingCumulativeAscablePay");
                    _StartingCumulativeAscablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeAscablePay");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeAsc
        {
            get { return _StartingCumulativeAsc; }
            set
            {
                if (_StartingCumulativeAsc != value)
                {
                    ReportPropertyChanging("StartingCumulativeAsc");
                    _StartingCumulativeAsc = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeAsc");
                }
            }
        }

        /// <summary>
        /// Decimal like PreviousEmploymentSspAllowedDays, so a fractional value such as 1.5 is kept
        /// exactly.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeSspAllowedDays
        {
            get { return _StartingCumulativeSspAllowedDays; }
            set
            {
                if (_StartingCumulativeSspAllowedDays != value)
                {
                    ReportPropertyChanging("StartingCumulativeSspAllowedDays");
                    _StartingCumulativeSspAllowedDays = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeSspAllowedDays");
                }
            }
        }

        /// <summary>
        /// A separate field from StartingCumulativeSspAllowedDays; changing the day count does not
        /// recalculate this amount.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeSsp
        {
            get { return _StartingCumulativeSsp; }
            set
            {
                if (_StartingCumulativeSsp != value)
                {
                    ReportPropertyChanging("StartingCumulativeSsp");
                    _StartingCumulativeSsp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeSsp");
                }
            }
        }

        /// <summary>
        /// This employee contribution and the employer one that follows are separate fields, each
        /// with its own notification pair.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeAeEmployeeContribution
        {
            get { return _StartingCumulativeAeEmployeeContribution; }
            set
            {
                if (_StartingCumulativeAeEmployeeContribution != value)
                {
                    ReportPropertyChanging("StartingCumulativeAeEmployeeContribution");
                    _StartingCumulativeAeEmployeeContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeAeEmployeeContribution");
                }
            }
        }

        /// <summary>
        /// Assigning the same amount as StartingCumulativeAeEmployeeContribution does not link the
        /// two; later changes to one leave the other as it was.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativeAeEmployerContribution
        {
            get { return _StartingCumulativeAeEmployerContribution; }
            set
            {
                if (_StartingCumulativeAeEmployerContribution != value)
                {
                    ReportPropertyChanging("StartingCumulativeAeEmployerContribution");
                    _StartingCumulativeAeEmployerContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeAeEmployerContribution");
                }
            }
        }

        /// <summary>
        /// Maps as a key-free, non-nullable scalar and is serialized under its own name, like every
        /// other property in this block.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal StartingCumulativePensionablePay
        {
            get { return _StartingCumulativePensionablePay; }
            set
            {
                // If the assigned amount equals the stored one, for example 2000m against 2000.0m,
                // the setter returns without raising any event.
                if (_StartingCumulativePensionablePay != value)
                {
                    ReportPropertyChanging("StartingCumulativePensionablePay");
                    _StartingCumulativePensionablePay = StructuralObject.SetValidValue(value);
                    // Raising the changed notice last is what completes the change for this
                    // property; listeners that react to it read the value just stored.
                    ReportPropertyChanged("StartingCumulativePensionablePay");
                }
            }
        }
        #endregion
    }
}
