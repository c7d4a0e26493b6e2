/*
 * Stores a payslip's carried-in "pre-cumulative" totals, a flag that freezes them, and annual
 * leave balances in days and hours. Each is a non-nullable, change-tracked scalar of an Entity
 * Framework EntityObject and is also marked for data-contract serialization. Every setter acts
 * only on a real change: it reports the change as starting, stores the value, then reports it as
 * finished, which is the order the change tracker needs. The freeze flag alone does more, copying
 * its new value onto each payslip from GetPrePaidPayslips while this entity is attached. No
 * property derives its value from another; each is stored as assigned.
 */
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Payslip : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject, IPayslip, ICloudPayslip
    {
        /// <summary>
        /// The EdmScalarProperty attribute ties this property to a non-key, non-nullable scalar of
        /// the entity model, which is how the object context finds and persists it. The DataMember
        /// attribute includes it when the entity goes through DataContractSerializer. Every
        /// property that follows carries the same pair of attributes.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeNotionalPay
        {
            get
            {
                // Returns the stored value directly; nothing is recomputed from other totals, so
                // it reflects only the last value stored.
                return this._PreCumulativeNotionalPay;
            }
            set
            {
                // Assigning an equal value does nothing: no events fire and an attached entity's
                // tracked state is left as it was. Decimal equality ignores scale, so if 100.0 is
                // held and 100.00 is assigned, the guard treats them as equal and 100.0 stays
                // stored with its original scale.
                if (this._PreCumulativeNotionalPay != value)
                {
                    // The change must be reported before the field is overwritten so the change
                    // tracker can capture the old value. The string has to name this property
                    // exactly as the entity model does.
                    this.ReportPropertyChanging("PreCumulativeNotionalPay");
                    // For a non-nullable decimal, SetValidValue hands the value back unchanged, so
                    // no range check happens here: a negative or very large total is stored as
                    // given.
                    this._PreCumulativeNotionalPay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    // Reported only once the field holds the new value, so PropertyChanged
                    // handlers read the updated total; for an attached entity this completes the
                    // change the tracker records as a modification.
                    this.ReportPropertyChanged("PreCumulativeNotionalPay");
                }
            }
        }
        /// <summary>
        /// Gross and notional pay are independent fields; no code here keeps either in step with
        /// the other. For example, raising this from 1200.00 to 1250.50 fires one Changing and one
        /// Changed pair named PreCumulativeGrossPay and leaves PreCumulativeNotionalPay untouched.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeGrossPay
        {
            get
            {
                return this._PreCumulativeGrossPay;
            }
            set
            {
                if (this._PreCumulativeGrossPay != value)
                {
                    this.ReportPropertyChanging("PreCumulativeGrossPay");
                    this._PreCumulativeGrossPay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeGrossPay");
                }
            }
        }
        /// <summary>
        /// The odd spelling is shared by the property and by both notification strings below;
        /// renaming only the property would leave the strings naming a member the model no longer
        /// has.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativePayeablePay
        {
            get
            {
                return this._PreCumulativePayeablePay;
            }
            set
            {
                if (this._PreCumulativePayeablePay != value)
                {
                    this.ReportPropertyChanging("PreCumulativePayeablePay");
                    this._PreCumulativePayeablePay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativePayeablePay");
                }
            }
        }
        /// <summary>
        /// Held independently of the pay total above it, so code that updates one must set the
        /// other as well if both are meant to move.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativePaye
        {
            get
            {
                return this._PreCumulativePaye;
            }
            set
            {
                if (this._PreCumulativePaye != value)
                {
                    this.ReportPropertyChanging("PreCumulativePaye");
                    this._PreCumulativePaye = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativePaye");
                }
            }
        }
        /// <summary>
        /// Employee and employer figures are split into separate properties, here and for the
        /// totals that follow. Each setter raises notifications under its own name only, so a
        /// listener watching one side sees nothing when the other side changes.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeEmployeePrsiablePay
        {
            get
            {
                return this._PreCumulativeEmployeePrsiablePay;
            }
            set
            {
                if (this._PreCumulativeEmployeePrsiablePay != value)
                {
                    this.ReportPropertyChanging("PreCumulativeEmployeePrsiablePay");
                    this._PreCumulativeEmployeePrsiablePay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeEmployeePrsiablePay");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeEmployerPrsiablePay
        {
            get
            {
                return this._PreCumulativeEmployerPrsiablePay;
            }
            set
            {
                if (this._PreCumulativeEmployerPrsiablePay != value)
                {
                    this.ReportPropertyChanging("PreCumulativeEmployerPrsiablePay");
                    this._PreCumulativeEmployerPrsiablePay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeEmployerPrsiablePay");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeEmployeePrsi
        {
            get
            {
                return this._PreCumulativeEmployeePrsi;
            }
            set
            {
                if (this._PreCumulativeEmployeePrsi != value)
                {
                    this.ReportPropertyChanging("PreCumulativeEmployeePrsi");
                    this._PreCumulativeEmployeePrsi = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeEmployeePrsi");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeEmployerPrsi
        {
            get
            {
                return this._PreCumulativeEmployerPrsi;
            }
            set
            {
                if (this._PreCumulativeEmployerPrsi != value)
                {
                    this.ReportPropertyChanging("PreCumulativeEmployerPrsi");
                    this._PreCumulativeEmployerPrsi = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeEmployerPrsi");
                }
            }
        }
        /// <summary>
        /// This is the only whole-number property in the class. The int type means fractional weeks
        /// cannot be held, and the guard compares integers, so assigning 52 when 52 is stored
        /// raises nothing.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int PreCumulativeInsurableWeeks
        {
            get
            {
                return this._PreCumulativeInsurableWeeks;
            }
            set
            {
                if (this._PreCumulativeInsurableWeeks != value)
                {
                    this.ReportPropertyChanging("PreCumulativeInsurableWeeks");
                    // SetValidValue's int overload likewise returns the value unchanged, so zero
                    // and negative week counts are stored as given.
                    this._PreCumulativeInsurableWeeks = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeInsurableWeeks");
                }
            }
        }
        /// <summary>
        /// This pay total and the charge after it are stored apart, as are the Ascable and Asc pair
        /// below; neither setter derives one value from the other.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeUscablePay
        {
            get
            {
                return this._PreCumulativeUscablePay;
            }
            set
            {
                if (this._PreCumulativeUscablePay != value)
                {
                    this.ReportPropertyChanging("PreCumulativeUscablePay");
                    this._PreCumulativeUscablePay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeUscablePay");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeUsc
        {
            get
            {
                return this._PreCumulativeUsc;
            }
            set
            {
                if (this._PreCumulativeUsc != value)
                {
                    this.ReportPropertyChanging("PreCumulativeUsc");
                    this._PreCumulativeUsc = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeUsc");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeAscablePay
        {
            get
            {
                return this._PreCumulativeAscablePay;
            }
            set
            {
                if (this._PreCumulativeAscablePay != value)
                {
                    this.ReportPropertyChanging("PreCumulativeAscablePay");
                    this._PreCumulativeAscablePay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeAscablePay");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeAsc
        {
            get
            {
                return this._PreCumulativeAsc;
            }
            set
            {
                if (this._PreCumulativeAsc != value)
                {
                    this.ReportPropertyChanging("PreCumulativeAsc");
                    this._PreCumulativeAsc = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeAsc");
                }
            }
        }
        /// <summary>
        /// Days are held as a decimal, so a part-day such as 2.5 is stored exactly, unlike the
        /// integer week count above.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeSspAllowedDays
        {
            get
            {
                return this._PreCumulativeSspAllowedDays;
            }
            set
            {
                if (this._PreCumulativeSspAllowedDays != value)
                {
                    this.ReportPropertyChanging("PreCumulativeSspAllowedDays");
                    this._PreCumulativeSspAllowedDays = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeSspAllowedDays");
                }
            }
        }
        /// <summary>
        /// Held apart from the allowed-days figure above; changing this amount does not change the
        /// day count.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeSsp
        {
            get
            {
                return this._PreCumulativeSsp;
            }
            set
            {
                if (this._PreCumulativeSsp != value)
                {
                    this.ReportPropertyChanging("PreCumulativeSsp");
                    this._PreCumulativeSsp = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeSsp");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeAeEmployeeContribution
        {
            get
            {
                return this._PreCumulativeAeEmployeeContribution;
            }
            set
            {
                if (this._PreCumulativeAeEmployeeContribution != value)
                {
                    this.ReportPropertyChanging("PreCumulativeAeEmployeeContribution");
                    this._PreCumulativeAeEmployeeContribution = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeAeEmployeeContribution");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeAeEmployerContribution
        {
            get
            {
                return this._PreCumulativeAeEmployerContribution;
            }
            set
            {
                if (this._PreCumulativeAeEmployerContribution != value)
                {
                    this.ReportPropertyChanging("PreCumulativeAeEmployerContribution");
                    this._PreCumulativeAeEmployerContribution = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeAeEmployerContribution");
                }
            }
        }
        /// <summary>
        /// Pensionable pay and the three pension contribution totals after it are stored side by
        /// side with no derivation between them; changing the pay total does not rescale any
        /// contribution.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativePensionablePay
        {
            get
            {
                return this._PreCumulativePensionablePay;
            }
            set
            {
                if (this._PreCumulativePensionablePay != value)
                {
                    this.ReportPropertyChanging("PreCumulativePensionablePay");
                    this._PreCumulativePensionablePay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativePensionablePay");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeEmployeePension
        {
            get
            {
                return this._PreCumulativeEmployeePension;
            }
            set
            {
                if (this._PreCumulativeEmployeePension != value)
                {
                    this.ReportPropertyChanging("PreCumulativeEmployeePension");
                    this._PreCumulativeEmployeePension = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeEmployeePension");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeEmployeeAdditionalVoluntaryPension
        {
            get
            {
                return this._PreCumulativeEmployeeAdditionalVoluntaryPension;
            }
            set
            {
                if (this._PreCumulativeEmployeeAdditionalVoluntaryPension != value)
                {
                    this.ReportPropertyChanging("PreCumulativeEmployeeAdditionalVoluntaryPension");
                    this._PreCumulativeEmployeeAdditionalVoluntaryPension = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeEmployeeAdditionalVoluntaryPension");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeEmployerPension
        {
            get
            {
                return this._PreCumulativeEmployerPension;
            }
            set
            {
                if (this._PreCumulativeEmployerPension != value)
                {
                    this.ReportPropertyChanging("PreCumulativeEmployerPension");
                    this._PreCumulativeEmployerPension = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeEmployerPension");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeEmployeeCwps
        {
            get
            {
                return this._PreCumulativeEmployeeCwps;
            }
            set
            {
                if (this._PreCumulativeEmployeeCwps != value)
                {
                    this.ReportPropertyChanging("PreCumulativeEmployeeCwps");
                    this._PreCumulativeEmployeeCwps = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeEmployeeCwps");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeEmployerCwps
        {
            get
            {
                return this._PreCumulativeEmployerCwps;
            }
            set
            {
                if (this._PreCumulativeEmployerCwps != value)
                {
                    this.ReportPropertyChanging("PreCumulativeEmployerCwps");
                    this._PreCumulativeEmployerCwps = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeEmployerCwps");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeEmployeeNeci
        {
            get
            {
                return this._PreCumulativeEmployeeNeci;
            }
            set
            {
                if (this._PreCumulativeEmployeeNeci != value)
                {
                    this.ReportPropertyChanging("PreCumulativeEmployeeNeci");
                    this._PreCumulativeEmployeeNeci = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeEmployeeNeci");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeEmployerNeci
        {
            get
            {
                return this._PreCumulativeEmployerNeci;
            }
            set
            {
                if (this._PreCumulativeEmployerNeci != value)
                {
                    this.ReportPropertyChanging("PreCumulativeEmployerNeci");
                    this._PreCumulativeEmployerNeci = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeEmployerNeci");
                }
            }
        }
        /// <summary>
        /// Net pay is not computed from gross pay less deductions anywhere in these setters. It is
        /// stored as assigned, so it can disagree with the other totals if only some of them are
        /// updated.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeNetPay
        {
            get
            {
                return this._PreCumulativeNetPay;
            }
            set
            {
                if (this._PreCumulativeNetPay != value)
                {
                    this.ReportPropertyChanging("PreCumulativeNetPay");
                    this._PreCumulativeNetPay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeNetPay");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeLpt
        {
            get
            {
                return this._PreCumulativeLpt;
            }
            set
            {
                if (this._PreCumulativeLpt != value)
                {
                    this.ReportPropertyChanging("PreCumulativeLpt");
                    this._PreCumulativeLpt = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeLpt");
                }
            }
        }
        /// <summary>
        /// Kept separate from the gross and net totals above; no setter here links the three.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativePay
        {
            get
            {
                return this._PreCumulativePay;
            }
            set
            {
                if (this._PreCumulativePay != value)
                {
                    this.ReportPropertyChanging("PreCumulativePay");
                    this._PreCumulativePay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativePay");
                }
            }
        }
        /// <summary>
        /// Cost to employer is likewise a stored figure rather than a sum of the employer-side
        /// totals; assigning PreCumulativeEmployerPrsi, for instance, leaves it unchanged.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PreCumulativeCostToEmployer
        {
            get
            {
                return this._PreCumulativeCostToEmployer;
            }
            set
            {
                if (this._PreCumulativeCostToEmployer != value)
                {
                    this.ReportPropertyChanging("PreCumulativeCostToEmployer");
                    this._PreCumulativeCostToEmployer = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeCostToEmployer");
                }
            }
        }

        /// <summary>
        /// Unlike the totals, a real change to this flag also spreads to related payslips through
        /// OnIsPreCumulativesFrozenChanged. None of the total setters read this flag, so freezing
        /// does not by itself block assignments to them.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsPreCumulativesFrozen
        {
            get
            {
                return this._IsPreCumulativesFrozen;
            }
            set
            {
                if (this._IsPreCumulativesFrozen != value)
                {
                    this.ReportPropertyChanging("IsPreCumulativesFrozen");
                    this._IsPreCumulativesFrozen = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsPreCumulativesFrozen");
                    // Called only after a real change and after PropertyChanged has been raised,
                    // so listeners see this payslip's new value before any related payslip
                    // changes. Each related payslip's setter calls its own handler in turn, so the
                    // value cascades down chains, and the equality guard ends the cascade. For
                    // example, if A lists B, B lists C and C lists A, setting A to true sets B,
                    // then C, then finds A already true and stops.
                    OnIsPreCumulativesFrozenChanged();
                }
            }
        }
        /// <summary>
        /// Pushes this payslip's current freeze value onto each payslip that GetPrePaidPayslips
        /// yields; because it runs inside the setter, it sees the value just stored.
        /// </summary>
        private void OnIsPreCumulativesFrozenChanged()
        {
            // A detached entity belongs to no context, so nothing is propagated. Freezing a
            // payslip before it is attached changes that payslip alone, and related payslips keep
            // their own values until the flag changes again while attached.
            if (EntityState == global::System.Data.Entity.EntityState.Detached)
                return;
            // Related payslips that already hold the same value raise no events, because their
            // setters compare first; only those that differ are notified and cascade further.
            foreach (var payslip in GetPrePaidPayslips())
                payslip.IsPreCumulativesFrozen = IsPreCumulativesFrozen;
        }

        /// <summary>
        /// Leave is held in decimal days, so half-days such as 0.5 are exact. Taken, remaining and
        /// booked are separate fields, and no code here recomputes remaining when taken or booked
        /// changes, so updating one leaves the others as they were.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal NumberOfDaysAnnualLeaveTaken
        {
            get
            {
                return this._NumberOfDaysAnnualLeaveTaken;
            }
            set
            {
                if (this._NumberOfDaysAnnualLeaveTaken != value)
                {
                    this.ReportPropertyChanging("NumberOfDaysAnnualLeaveTaken");
                    this._NumberOfDaysAnnualLeaveTaken = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NumberOfDaysAnnualLeaveTaken");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal NumberOfDaysAnnualLeaveRemaining
        {
            get
            {
                return this._NumberOfDaysAnnualLeaveRemaining;
            }
            set
            {
                if (this._NumberOfDaysAnnualLeaveRemaining != value)
                {
                    this.ReportPropertyChanging("NumberOfDaysAnnualLeaveRemaining");
                    this._NumberOfDaysAnnualLeaveRemaining = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NumberOfDaysAnnualLeaveRemaining");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal NumberOfDaysAnnualLeaveBooked
        {
            get
            {
                return this._NumberOfDaysAnnualLeaveBooked;
            }
            set
            {
                if (this._NumberOfDaysAnnualLeaveBooked != value)
                {
                    this.ReportPropertyChanging("NumberOfDaysAnnualLeaveBooked");
                    this._NumberOfDaysAnnualLeaveBooked = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NumberOfDaysAnnualLeaveBooked");
                }
            }
        }

        /// <summary>
        /// Hour balances are kept apart from the day balances above; setting a day count does not
        /// convert or update any hour count, and the reverse holds too.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal NumberOfHoursAnnualLeaveTaken
        {
            get
            {
                return this._NumberOfHoursAnnualLeaveTaken;
            }
            set
            {
                if (this._NumberOfHoursAnnualLeaveTaken != value)
                {
                    this.ReportPropertyChanging("NumberOfHoursAnnualLeaveTaken");
                    this._NumberOfHoursAnnualLeaveTaken = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NumberOfHoursAnnualLeaveTaken");
                }
            }
        }
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal NumberOfHoursAnnualLeaveRemaining
        {
            get
            {
                return this._NumberOfHoursAnnualLeaveRemaining;
            }
            set
            {
                if (this._NumberOfHoursAnnualLeaveRemaining != value)
                {
                    this.ReportPropertyChanging("NumberOfHoursAnnualLeaveRemaining");
                    this._NumberOfHoursAnnualLeaveRemaining = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NumberOfHoursAnnualLeaveRemaining");
                }
            }
        }
        /// <summary>
        /// Booked and taken hours are separate. Code that moves hours from one to the other must
        /// assign both, and each assignment raises its own pair of notifications.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal NumberOfHoursAnnualLeaveBooked
        {
            get
            {
                return this._NumberOfHoursAnnualLeaveBooked;
            }
            set
            {
                if (this._NumberOfHoursAnnualLeaveBooked != value)
                {
                    this.ReportPropertyChanging("NumberOfHoursAnnualLeaveBooked");
                    this._NumberOfHoursAnnualLeaveBooked = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NumberOfHoursAnnualLeaveBooked");
                }
            }
        }
    }
}
