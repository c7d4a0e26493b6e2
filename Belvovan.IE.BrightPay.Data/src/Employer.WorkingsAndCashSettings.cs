/*
 * Holds persisted scalar settings of an employer entity tracked by an Entity Framework
 * ObjectContext, plus a few interface members that return fixed answers. Each mapped property
 * reads its backing field directly. On set, it acts only when the new value differs: it reports
 * the change as pending, passes the value through StructuralObject.SetValidValue, stores it, then
 * reports the change as done, so the context records old and new values and marks the entity
 * modified. The flags cover per-topic workings options and which euro notes and coins may be used,
 * alongside counts of unsent items, a leave year start day and several strings. The members after
 * the mapped block carry none of the mapping or serialization attributes used above; most return
 * null, zero or a default and ignore writes, while the payslip availability member forwards to the
 * class's own property.
 */
namespace Belvovan.IE.BrightPay.Data {
  using System;
  using System.Data.Entity.Core.Objects.DataClasses;
  using System.Runtime.Serialization;
  using Belvovan.BrightPay.Cloud.Data;
  using Belvovan.Utilities;

  public partial class Employer : EntityObject, IEmployerIE, IEmployer, IEntity, IOnSaving, IOnReverting, IClientDetails, IWithAttributes {

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool IsRevenueDotMatrix {
      // Returns the backing field as last stored; reading raises no notification and does not
      // touch change tracking.
      get {
        return this._IsRevenueDotMatrix;
      }
      // The setter brackets the write with ReportPropertyChanging and ReportPropertyChanged, and
      // the Changing call comes first so the context can capture the old value before the field is
      // overwritten.
      set {
        // The equality guard makes assigning the current value a no-op: with the flag already
        // true, setting true again raises no notifications and leaves the entity's tracked state
        // unchanged, so a save has nothing new to write for it.
        if ((this._IsRevenueDotMatrix != value)) {
          this.ReportPropertyChanging("IsRevenueDotMatrix");
          // For a bool the SetValidValue overload returns its argument unchanged, so the stored
          // value is exactly the value assigned.
          this._IsRevenueDotMatrix = StructuralObject.SetValidValue(value);
          // ReportPropertyChanged also raises PropertyChanged, so listeners and bindings hear of
          // the change only once the field already holds the new value.
          this.ReportPropertyChanged("IsRevenueDotMatrix");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
    [DataMemberAttribute()]
    public string TradeName {
      get {
        return this._TradeName;
      }
      set {
        // String != compares text, not references, so assigning a different string object with the
        // same characters is skipped, while a case difference such as "ab" to "AB" counts as a
        // change.
        if ((this._TradeName != value)) {
          this.ReportPropertyChanging("TradeName");
          // Passing true as the nullable flag lets null through, matching IsNullable = true in the
          // attribute, so clearing the trade name stores null instead of throwing.
          this._TradeName = StructuralObject.SetValidValue(value, true);
          this.ReportPropertyChanged("TradeName");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public int NumberOfUnsentSubmissions {
      get {
        return this._NumberOfUnsentSubmissions;
      }
      set {
        // No range check runs here: zero, negative numbers and int.MaxValue are all stored as
        // given, so any bound on this count is not enforced by this setter.
        if ((this._NumberOfUnsentSubmissions != value)) {
          this.ReportPropertyChanging("NumberOfUnsentSubmissions");
          // Changing is raised just before the write and Changed just after, so a PropertyChanging
          // handler reading the getter still sees the old count.
          this._NumberOfUnsentSubmissions = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("NumberOfUnsentSubmissions");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public int NumberOfUnsentExpenses {
      // Set independently of NumberOfUnsentSubmissions; nothing here keeps the two counts in step
      // or derives one from the other.
      get {
        return this._NumberOfUnsentExpenses;
      }
      set {
        if ((this._NumberOfUnsentExpenses != value)) {
          this.ReportPropertyChanging("NumberOfUnsentExpenses");
          this._NumberOfUnsentExpenses = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("NumberOfUnsentExpenses");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool IsMaternityBenefitWorkingsEnabled {
      // The fourteen workings flags from here to IsLptWorkingsEnabled are independent non-nullable
      // bools; switching one changes no other flag, and each reports its own pair of notifications
      // under its own property name.
      get {
        return this._IsMaternityBenefitWorkingsEnabled;
      }
      set {
        if ((this._IsMaternityBenefitWorkingsEnabled != value)) {
          // The literal passed to both report calls must equal the property's own name, since the
          // context looks the member up by that string; renaming the property means updating both
          // literals together.
          this.ReportPropertyChanging("IsMaternityBenefitWorkingsEnabled");
          this._IsMaternityBenefitWorkingsEnabled = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("IsMaternityBenefitWorkingsEnabled");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool IsPaternityBenefitWorkingsEnabled {
      get {
        return this._IsPaternityBenefitWorkingsEnabled;
      }
      set {
        if ((this._IsPaternityBenefitWorkingsEnabled != value)) {
          this.ReportPropertyChanging("IsPaternityBenefitWorkingsEnabled");
          this._IsPaternityBenefitWorkingsEnabled = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("IsPaternityBenefitWorkingsEnabled");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool IsAdoptionBenefitWorkingsEnabled {
      get {
        return this._IsAdoptionBenefitWorkingsEnabled;
      }
      set {
        if ((this._IsAdoptionBenefitWorkingsEnabled != value)) {
          this.ReportPropertyChanging("IsAdoptionBenefitWorkingsEnabled");
          this._IsAdoptionBenefitWorkingsEnabled = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("IsAdoptionBenefitWorkingsEnabled");
        }
      }
    }

    /// <summary>
    /// This property has no summary block, unlike its neighbours, but its attributes map it the
    /// same way: a non-nullable scalar that is not part of the entity key and is a data-contract
    /// member.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool IsParentsBenefitWorkingsEnabled {
      get {
        return this._IsParentsBenefitWorkingsEnabled;
      }
      set {
        if ((this._IsParentsBenefitWorkingsEnabled != value)) {
          this.ReportPropertyChanging("IsParentsBenefitWorkingsEnabled");
          this._IsParentsBenefitWorkingsEnabled = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("IsParentsBenefitWorkingsEnabled");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool IsBenefitInKindWorkingsEnabled {
      get {
        return this._IsBenefitInKindWorkingsEnabled;
      }
      set {
        if ((this._IsBenefitInKindWorkingsEnabled != value)) {
          this.ReportPropertyChanging("IsBenefitInKindWorkingsEnabled");
          this._IsBenefitInKindWorkingsEnabled = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("IsBenefitInKindWorkingsEnabled");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool IsPayeWorkingsEnabled {
      get {
        return this._IsPayeWorkingsEnabled;
      }
      set {
        if ((this._IsPayeWorkingsEnabled != value)) {
          this.ReportPropertyChanging("IsPayeWorkingsEnabled");
          this._IsPayeWorkingsEnabled = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("IsPayeWorkingsEnabled");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool IsUscWorkingsEnabled {
      get {
        return this._IsUscWorkingsEnabled;
      }
      set {
        if ((this._IsUscWorkingsEnabled != value)) {
          this.ReportPropertyChanging("IsUscWorkingsEnabled");
          this._IsUscWorkingsEnabled = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("IsUscWorkingsEnabled");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool IsPrsiWorkingsEnabled {
      get {
        return this._IsPrsiWorkingsEnabled;
      }
      set {
        if ((this._IsPrsiWorkingsEnabled != value)) {
          this.ReportPropertyChanging("IsPrsiWorkingsEnabled");
          this._IsPrsiWorkingsEnabled = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("IsPrsiWorkingsEnabled");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool IsAscWorkingsEnabled {
      get {
        return this._IsAscWorkingsEnabled;
      }
      set {
        if ((this._IsAscWorkingsEnabled != value)) {
          this.ReportPropertyChanging("IsAscWorkingsEnabled");
          this._IsAscWorkingsEnabled = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("IsAscWorkingsEnabled");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool IsPensionsWorkingsEnabled {
      get {
        return this._IsPensionsWorkingsEnabled;
      }
      set {
        if ((this._IsPensionsWorkingsEnabled != value)) {
          this.ReportPropertyChanging("IsPensionsWorkingsEnabled");
          this._IsPensionsWorkingsEnabled = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("IsPensionsWorkingsEnabled");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool IsCwpsWorkingsEnabled {
      get {
        return this._IsCwpsWorkingsEnabled;
      }
      set {
        if ((this._IsCwpsWorkingsEnabled != value)) {
          this.ReportPropertyChanging("IsCwpsWorkingsEnabled");
          this._IsCwpsWorkingsEnabled = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("IsCwpsWorkingsEnabled");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool IsNeciWorkingsEnabled {
      get {
        return this._IsNeciWorkingsEnabled;
      }
      set {
        if ((this._IsNeciWorkingsEnabled != value)) {
          this.ReportPropertyChanging("IsNeciWorkingsEnabled");
          this._IsNeciWorkingsEnabled = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("IsNeciWorkingsEnabled");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool IsSavingsSchemeWorkingsEnabled {
      get {
        return this._IsSavingsSchemeWorkingsEnabled;
      }
      set {
        if ((this._IsSavingsSchemeWorkingsEnabled != value)) {
          this.ReportPropertyChanging("IsSavingsSchemeWorkingsEnabled");
          this._IsSavingsSchemeWorkingsEnabled = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("IsSavingsSchemeWorkingsEnabled");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool IsLptWorkingsEnabled {
      get {
        return this._IsLptWorkingsEnabled;
      }
      set {
        if ((this._IsLptWorkingsEnabled != value)) {
          this.ReportPropertyChanging("IsLptWorkingsEnabled");
          this._IsLptWorkingsEnabled = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("IsLptWorkingsEnabled");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public int LeaveYearStartDay {
      // Stored as a plain int with no range or calendar check, so 0, negative numbers or values
      // beyond the length of any month are kept as given; turning the number into a date is not
      // done in this setter.
      get {
        return this._LeaveYearStartDay;
      }
      set {
        if ((this._LeaveYearStartDay != value)) {
          this.ReportPropertyChanging("LeaveYearStartDay");
          this._LeaveYearStartDay = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("LeaveYearStartDay");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool UseOneHundredEuroNotes {
      // The thirteen denomination flags from here through UseOneCentCoins are independent: all may
      // be false or all true at once, and nothing in these setters requires at least one to stay
      // enabled.
      get {
        return this._UseOneHundredEuroNotes;
      }
      set {
        if ((this._UseOneHundredEuroNotes != value)) {
          this.ReportPropertyChanging("UseOneHundredEuroNotes");
          this._UseOneHundredEuroNotes = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("UseOneHundredEuroNotes");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool UseFiftyEuroNotes {
      get {
        return this._UseFiftyEuroNotes;
      }
      set {
        if ((this._UseFiftyEuroNotes != value)) {
          this.ReportPropertyChanging("UseFiftyEuroNotes");
          this._UseFiftyEuroNotes = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("UseFiftyEuroNotes");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool UseTwentyEuroNotes {
      get {
        return this._UseTwentyEuroNotes;
      }
      set {
        if ((this._UseTwentyEuroNotes != value)) {
          this.ReportPropertyChanging("UseTwentyEuroNotes");
          this._UseTwentyEuroNotes = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("UseTwentyEuroNotes");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool UseTenEuroNotes {
      get {
        return this._UseTenEuroNotes;
      }
      set {
        if ((this._UseTenEuroNotes != value)) {
          this.ReportPropertyChanging("UseTenEuroNotes");
          this._UseTenEuroNotes = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("UseTenEuroNotes");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool UseFiveEuroNotes {
      get {
        return this._UseFiveEuroNotes;
      }
      set {
        if ((this._UseFiveEuroNotes != value)) {
          this.ReportPropertyChanging("UseFiveEuroNotes");
          this._UseFiveEuroNotes = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("UseFiveEuroNotes");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool UseTwoEuroCoins {
      // The coin flags start at the two-euro piece; with the notes above, the set runs from 100
      // euro notes down to 1 cent coins, each change reported under its own name.
      get {
        return this._UseTwoEuroCoins;
      }
      set {
        if ((this._UseTwoEuroCoins != value)) {
          this.ReportPropertyChanging("UseTwoEuroCoins");
          this._UseTwoEuroCoins = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("UseTwoEuroCoins");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool UseOneEuroCoins {
      get {
        return this._UseOneEuroCoins;
      }
      set {
        if ((this._UseOneEuroCoins != value)) {
          this.ReportPropertyChanging("UseOneEuroCoins");
          this._UseOneEuroCoins = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("UseOneEuroCoins");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool UseFiftyCentCoins {
      get {
        return this._UseFiftyCentCoins;
      }
      set {
        if ((this._UseFiftyCentCoins != value)) {
          this.ReportPropertyChanging("UseFiftyCentCoins");
          this._UseFiftyCentCoins = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("UseFiftyCentCoins");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool UseTwentyCentCoins {
      get {
        return this._UseTwentyCentCoins;
      }
      set {
        if ((this._UseTwentyCentCoins != value)) {
          this.ReportPropertyChanging("UseTwentyCentCoins");
          this._UseTwentyCentCoins = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("UseTwentyCentCoins");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool UseTenCentCoins {
      get {
        return this._UseTenCentCoins;
      }
      set {
        if ((this._UseTenCentCoins != value)) {
          this.ReportPropertyChanging("UseTenCentCoins");
          this._UseTenCentCoins = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("UseTenCentCoins");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool UseFiveCentCoins {
      get {
        return this._UseFiveCentCoins;
      }
      set {
        if ((this._UseFiveCentCoins != value)) {
          this.ReportPropertyChanging("UseFiveCentCoins");
          this._UseFiveCentCoins = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("UseFiveCentCoins");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool UseTwoCentCoins {
      get {
        return this._UseTwoCentCoins;
      }
      set {
        if ((this._UseTwoCentCoins != value)) {
          this.ReportPropertyChanging("UseTwoCentCoins");
          this._UseTwoCentCoins = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("UseTwoCentCoins");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool UseOneCentCoins {
      get {
        return this._UseOneCentCoins;
      }
      set {
        if ((this._UseOneCentCoins != value)) {
          this.ReportPropertyChanging("UseOneCentCoins");
          this._UseOneCentCoins = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("UseOneCentCoins");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public string PeriodSummaryColumns {
      get {
        return this._PeriodSummaryColumns;
      }
      set {
        // If the field already holds null and null is assigned again, this guard skips the block
        // before SetValidValue can reject the value.
        if ((this._PeriodSummaryColumns != value)) {
          this.ReportPropertyChanging("PeriodSummaryColumns");
          // With false as the nullable flag, SetValidValue throws ConstraintException on null,
          // matching IsNullable = false; by then ReportPropertyChanging has already run, the field
          // keeps its old value and ReportPropertyChanged is not raised.
          this._PeriodSummaryColumns = StructuralObject.SetValidValue(value, false);
          this.ReportPropertyChanged("PeriodSummaryColumns");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
    [DataMemberAttribute()]
    public string ClientSyncID {
      get {
        return this._ClientSyncID;
      }
      set {
        if ((this._ClientSyncID != value)) {
          this.ReportPropertyChanging("ClientSyncID");
          // Nullable like TradeName: null is accepted and stored, and going from null to an empty
          // string counts as a change because the two compare unequal.
          this._ClientSyncID = StructuralObject.SetValidValue(value, true);
          this.ReportPropertyChanged("ClientSyncID");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
    [DataMemberAttribute()]
    public string Attributes {
      get {
        return this._Attributes;
      }
      set {
        if ((this._Attributes != value)) {
          this.ReportPropertyChanging("Attributes");
          // Kept as one nullable string; the setter neither parses nor checks its contents, so
          // whatever text is assigned is stored verbatim and tracked as a single value.
          this._Attributes = StructuralObject.SetValidValue(value, true);
          this.ReportPropertyChanged("Attributes");
        }
      }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
    [DataMemberAttribute()]
    public bool IsUpgradeToVersion4 {
      get {
        return this._IsUpgradeToVersion4;
      }
      set {
        if ((this._IsUpgradeToVersion4 != value)) {
          this.ReportPropertyChanging("IsUpgradeToVersion4");
          this._IsUpgradeToVersion4 = StructuralObject.SetValidValue(value);
          this.ReportPropertyChanged("IsUpgradeToVersion4");
        }
      }
    }

    /// <summary>
    /// Explicit implementation, reachable only through an IEmployer reference; it forwards reads
    /// and writes to the class's own CloudPayslipAvailability property, so both paths share one
    /// stored value and an interface write goes through that property's setter.
    /// </summary>
    Belvovan.BrightPay.Cloud.Data.CloudDocumentAvailability IEmployer.CloudPayslipAvailability {
      // The explicit casts convert between the two availability types; when both are enums the
      // conversion maps by underlying number rather than by member name, so their members must
      // keep matching numbers for a write to read back the same.
      get { return (Belvovan.BrightPay.Cloud.Data.CloudDocumentAvailability)this.CloudPayslipAvailability; }
      set { this.CloudPayslipAvailability = (CloudDocumentAvailability)value; }
    }

    /// <summary>
    /// Read-only, with a getter that returns null on every call.
    /// </summary>
    public string CloudYearEndStatementName {
      get { return null; }
    }

    /// <summary>
    /// Returns default(DateTime), equal to DateTime.MinValue, so callers comparing dates see the
    /// earliest possible value rather than a stored date.
    /// </summary>
    public DateTime CloudYearEndStatementRelevantDate {
      get { return default(DateTime); }
    }

    /// <summary>
    /// The getter returns the type's default value, which for an enum is the member whose number is
    /// zero.
    /// </summary>
    public CloudDocumentAvailability CloudYearEndStatementAvailability {
      get { return default(CloudDocumentAvailability); }
      // The empty setter discards any assignment, so writing a value and reading it back still
      // yields the default.
      set {  }
    }

    /// <summary>
    /// Reads always give 0 and writes are dropped, so a caller that sets, say, 15 and reads back
    /// gets 0; nothing is stored or change-tracked.
    /// </summary>
    public int CloudYearEndStatementAvailabilityDay {
      get { return 0; }
      set {  }
    }

    /// <summary>
    /// Like the availability day, this returns null on every read, and an assigned time string is
    /// ignored without validation or error.
    /// </summary>
    public string CloudYearEndStatementAvailabilityTime {
      get { return null; }
      set {  }
    }

    /// <summary>
    /// Read-only and always null, like the year-end statement name above.
    /// </summary>
    public string CloudBenefitsStatementName {
      get { return null; }
    }

    /// <summary>
    /// Like the year-end relevant date, this returns DateTime.MinValue on every read, never a
    /// stored value.
    /// </summary>
    public DateTime CloudBenefitsStatementRelevantDate {
      get { return default(DateTime); }
    }
  }
}
