/*
 * Adds client-record, cloud and payslip-text settings to the Employer entity as scalar properties
 * that report their changes to the Entity Framework ObjectContext change tracker. Each property
 * keeps its value in a private backing field, and every setter follows the same steps: compare the
 * new value with the current one, report the change as starting, store the value through
 * StructuralObject.SetValidValue, then report it as finished. These reports are how the owning
 * context learns that the entity is modified, so a later save writes the new value. The property
 * kinds (nullable strings, non-nullable strings, value types and enums) differ only in how
 * SetValidValue is called.
 */
using Newtonsoft.Json;
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using Belvovan.Utilities;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.BrightPay.Cloud.Common;

namespace Belvovan.UK.BrightPay.Data {
    public partial class Employer : EntityObject, IEmployerUK {
        #region Primitive Properties

        /// <summary>
        /// Maps the property to a conceptual-model scalar that is not part of the entity key. With
        /// DataMember, the value is persisted by the context and also included when the entity is
        /// serialized as a data contract. IsNullable true agrees with the true passed to
        /// SetValidValue below, so null is a legal stored value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ClientContactNameAlt {
            // Reading returns the backing field directly, with no validation, so a read never
            // raises change notifications.
            get {
                return _ClientContactNameAlt;
            }
            set {
                // String inequality compares contents, not references. Assigning "abc" over an
                // existing "abc" raises no events and leaves the entity state untouched, so only a
                // real change reaches the context.
                if( _ClientContactNameAlt != value ) {
                    // Must run before the field is written. The context is told the member is
                    // about to change while the old value is still in place, and this call pairs
                    // with the ReportPropertyChanged call two lines down.
                    ReportPropertyChanging("ClientContactNameAlt");
                    // Because isNullable is true, null is accepted here, so the alternative
                    // contact name can be cleared.
                    _ClientContactNameAlt = StructuralObject.SetValidValue(value, true);
                    // Completes the pair begun by ReportPropertyChanging and names the same
                    // member, after the field already holds the new value.
                    ReportPropertyChanged("ClientContactNameAlt");
                }
            }
        }

        /// <summary>
        /// Held as free text. The setter applies no phone-number format check, so any string, empty
        /// or not, is stored as given.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ClientContactPhoneAlt {
            get {
                return _ClientContactPhoneAlt;
            }
            set {
                // Null and "" are different values under this comparison. Changing from null to ""
                // therefore counts as a change and raises both notifications.
                if( _ClientContactPhoneAlt != value ) {
                    ReportPropertyChanging("ClientContactPhoneAlt");
                    _ClientContactPhoneAlt = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ClientContactPhoneAlt");
                }
            }
        }

        /// <summary>
        /// The setter applies no check on the shape of the address; it stores whatever string it
        /// receives.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ClientContactEmailAlt {
            get {
                return _ClientContactEmailAlt;
            }
            set {
                if( _ClientContactEmailAlt != value ) {
                    ReportPropertyChanging("ClientContactEmailAlt");
                    _ClientContactEmailAlt = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ClientContactEmailAlt");
                }
            }
        }

        /// <summary>
        /// The colour is kept as a string and is not parsed into any colour type here, so the text
        /// written is exactly what is stored and serialized.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ClientLabelColour {
            get {
                return _ClientLabelColour;
            }
            set {
                if( _ClientLabelColour != value ) {
                    ReportPropertyChanging("ClientLabelColour");
                    _ClientLabelColour = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ClientLabelColour");
                }
            }
        }

        /// <summary>
        /// Stored as plain text. Nothing in this setter links it to any other record.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ClientManager {
            get {
                return _ClientManager;
            }
            set {
                if( _ClientManager != value ) {
                    ReportPropertyChanging("ClientManager");
                    _ClientManager = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ClientManager");
                }
            }
        }

        /// <summary>
        /// A plain string rather than an enum. Unlike the Cloud*Availability properties, no cast
        /// happens, and any text, including null, is accepted.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ClientStatus {
            get {
                return _ClientStatus;
            }
            set {
                if( _ClientStatus != value ) {
                    ReportPropertyChanging("ClientStatus");
                    _ClientStatus = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ClientStatus");
                }
            }
        }

        /// <summary>
        /// A nullable value type, so the stored value may be null, consistent with IsNullable true.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public System.DateTime? ClientDueDate {
            get {
                return _ClientDueDate;
            }
            set {
                // This is the lifted comparison for DateTime?: null against null counts as equal
                // and raises nothing, while null against a date counts as a change. DateTime
                // equality compares ticks only and ignores Kind, so a UTC and a local value with
                // the same ticks are treated as unchanged.
                if( _ClientDueDate != value ) {
                    ReportPropertyChanging("ClientDueDate");
                    // This overload takes no nullability flag, and a null date is stored as null.
                    _ClientDueDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ClientDueDate");
                }
            }
        }

        /// <summary>
        /// IsNullable false matches the bool type, which cannot hold null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool ClientIsFinalFpsDone {
            get {
                return _ClientIsFinalFpsDone;
            }
            set {
                // Only a flip between true and false raises the notifications; writing true over
                // true does nothing.
                if( _ClientIsFinalFpsDone != value ) {
                    ReportPropertyChanging("ClientIsFinalFpsDone");
                    _ClientIsFinalFpsDone = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ClientIsFinalFpsDone");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool ClientIsP60Done {
            get {
                return _ClientIsP60Done;
            }
            set {
                // Set on its own. Nothing in this setter reads or changes the other Is...Done
                // flags.
                if( _ClientIsP60Done != value ) {
                    ReportPropertyChanging("ClientIsP60Done");
                    _ClientIsP60Done = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ClientIsP60Done");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool ClientIsP11dDone {
            get {
                return _ClientIsP11dDone;
            }
            set {
                if( _ClientIsP11dDone != value ) {
                    ReportPropertyChanging("ClientIsP11dDone");
                    _ClientIsP11dDone = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ClientIsP11dDone");
                }
            }
        }

        /// <summary>
        /// The setter stores the string exactly as received and applies no encryption or
        /// decryption, so the caller decides what form the value takes. Like the other members, it
        /// is marked DataMember and so is part of data-contract serialization.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string EncryptedClientPassword {
            get {
                return _EncryptedClientPassword;
            }
            set {
                if( _EncryptedClientPassword != value ) {
                    ReportPropertyChanging("EncryptedClientPassword");
                    // Null is accepted, so the stored value can be cleared.
                    _EncryptedClientPassword = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EncryptedClientPassword");
                }
            }
        }

        /// <summary>
        /// Free text. This setter enforces no length limit or content rule.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ClientNotes {
            get {
                return _ClientNotes;
            }
            set {
                if( _ClientNotes != value ) {
                    ReportPropertyChanging("ClientNotes");
                    _ClientNotes = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ClientNotes");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string CloudId {
            get {
                return _CloudId;
            }
            set {
                if( _CloudId != value ) {
                    ReportPropertyChanging("CloudId");
                    _CloudId = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CloudId");
                }
            }
        }

        /// <summary>
        /// A non-nullable long. Only assignments of a different number produce a Changing/Changed
        /// pair.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long CloudRequestSequence {
            get {
                return _CloudRequestSequence;
            }
            set {
                // A caller moving the value from 41 to 42 causes one pair of notifications, and
                // writing 42 again causes none.
                if( _CloudRequestSequence != value ) {
                    ReportPropertyChanging("CloudRequestSequence");
                    // No range check is made here: negative numbers and long.MaxValue are stored
                    // as given.
                    _CloudRequestSequence = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CloudRequestSequence");
                }
            }
        }

        /// <summary>
        /// This is one of three availability groups, each made of an enum, a day number and a time
        /// string. The groups for payslips, year-end statements and benefits statements are stored
        /// separately, and a setter in one never touches another.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public CloudDocumentAvailability CloudPayslipAvailability {
            get {
                return _CloudPayslipAvailability;
            }
            set {
                // Enum inequality compares the underlying numeric values.
                if( _CloudPayslipAvailability != value ) {
                    ReportPropertyChanging("CloudPayslipAvailability");
                    // The enum goes to SetValidValue as its int value and is cast back, so the
                    // stored number is the same as the one given. This round trip does not check
                    // that the number is a defined member of CloudDocumentAvailability.
                    _CloudPayslipAvailability = (CloudDocumentAvailability)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("CloudPayslipAvailability");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int CloudPayslipAvailabilityDay {
            get {
                return _CloudPayslipAvailabilityDay;
            }
            set {
                if( _CloudPayslipAvailabilityDay != value ) {
                    ReportPropertyChanging("CloudPayslipAvailabilityDay");
                    _CloudPayslipAvailabilityDay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CloudPayslipAvailabilityDay");
                }
            }
        }

        /// <summary>
        /// The time is held as a string and not parsed into a time type. The text is stored exactly
        /// as written.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string CloudPayslipAvailabilityTime {
            get {
                return _CloudPayslipAvailabilityTime;
            }
            set {
                if( _CloudPayslipAvailabilityTime != value ) {
                    ReportPropertyChanging("CloudPayslipAvailabilityTime");
                    // isNullable is false, so SetValidValue throws a ConstraintException for null
                    // and the field keeps its old value. An empty string passes the check.
                    _CloudPayslipAvailabilityTime = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("CloudPayslipAvailabilityTime");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool CloudIsLinkReminderDisabled {
            get {
                return _CloudIsLinkReminderDisabled;
            }
            set {
                if( _CloudIsLinkReminderDisabled != value ) {
                    ReportPropertyChanging("CloudIsLinkReminderDisabled");
                    _CloudIsLinkReminderDisabled = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CloudIsLinkReminderDisabled");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public CloudDocumentAvailability CloudYearEndStatementAvailability {
            get {
                return _CloudYearEndStatementAvailability;
            }
            set {
                if( _CloudYearEndStatementAvailability != value ) {
                    ReportPropertyChanging("CloudYearEndStatementAvailability");
                    _CloudYearEndStatementAvailability = (CloudDocumentAvailability)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("CloudYearEndStatementAvailability");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int CloudYearEndStatementAvailabilityDay {
            get {
                return _CloudYearEndStatementAvailabilityDay;
            }
            set {
                if( _CloudYearEndStatementAvailabilityDay != value ) {
                    ReportPropertyChanging("CloudYearEndStatementAvailabilityDay");
                    _CloudYearEndStatementAvailabilityDay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CloudYearEndStatementAvailabilityDay");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string CloudYearEndStatementAvailabilityTime {
            get {
                return _CloudYearEndStatementAvailabilityTime;
            }
            set {
                if( _CloudYearEndStatementAvailabilityTime != value ) {
                    ReportPropertyChanging("CloudYearEndStatementAvailabilityTime");
                    // A null time is rejected with a ConstraintException, the same as for the
                    // payslip time; "" is accepted.
                    _CloudYearEndStatementAvailabilityTime = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("CloudYearEndStatementAvailabilityTime");
                }
            }
        }

        /// <summary>
        /// Stored separately from the payslip and year-end groups, so changing it raises
        /// notifications for this member only.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public CloudDocumentAvailability CloudBenefitsStatementAvailability {
            get {
                return _CloudBenefitsStatementAvailability;
            }
            set {
                if( _CloudBenefitsStatementAvailability != value ) {
                    ReportPropertyChanging("CloudBenefitsStatementAvailability");
                    _CloudBenefitsStatementAvailability = (CloudDocumentAvailability)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("CloudBenefitsStatementAvailability");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int CloudBenefitsStatementAvailabilityDay {
            get {
                return _CloudBenefitsStatementAvailabilityDay;
            }
            set {
                if( _CloudBenefitsStatementAvailabilityDay != value ) {
                    ReportPropertyChanging("CloudBenefitsStatementAvailabilityDay");
                    _CloudBenefitsStatementAvailabilityDay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CloudBenefitsStatementAvailabilityDay");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string CloudBenefitsStatementAvailabilityTime {
            get {
                return _CloudBenefitsStatementAvailabilityTime;
            }
            set {
                if( _CloudBenefitsStatementAvailabilityTime != value ) {
                    ReportPropertyChanging("CloudBenefitsStatementAvailabilityTime");
                    // isNullable false: assigning null throws, and the stored time is left
                    // unchanged.
                    _CloudBenefitsStatementAvailabilityTime = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("CloudBenefitsStatementAvailabilityTime");
                }
            }
        }

        /// <summary>
        /// This is one of six SkipToSequenceNumber counters, one for each notice type named in the
        /// property. Each has its own backing field, so setting one never changes another.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long P6OrP6BCodingNoticeSkipToSequenceNumber {
            get {
                return _P6OrP6BCodingNoticeSkipToSequenceNumber;
            }
            set {
                if( _P6OrP6BCodingNoticeSkipToSequenceNumber != value ) {
                    ReportPropertyChanging("P6OrP6BCodingNoticeSkipToSequenceNumber");
                    // A long passed through SetValidValue is stored unchanged, with no bound
                    // applied.
                    _P6OrP6BCodingNoticeSkipToSequenceNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("P6OrP6BCodingNoticeSkipToSequenceNumber");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long P9CodingNoticeSkipToSequenceNumber {
            get {
                return _P9CodingNoticeSkipToSequenceNumber;
            }
            set {
                // Writing the same number again raises no events and leaves the entity unmodified
                // in the context.
                if( _P9CodingNoticeSkipToSequenceNumber != value ) {
                    ReportPropertyChanging("P9CodingNoticeSkipToSequenceNumber");
                    _P9CodingNoticeSkipToSequenceNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("P9CodingNoticeSkipToSequenceNumber");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long SL1CodingNoticeSkipToSequenceNumber {
            get {
                return _SL1CodingNoticeSkipToSequenceNumber;
            }
            set {
                // Any long is accepted here, including values lower than the current one.
                if( _SL1CodingNoticeSkipToSequenceNumber != value ) {
                    ReportPropertyChanging("SL1CodingNoticeSkipToSequenceNumber");
                    _SL1CodingNoticeSkipToSequenceNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SL1CodingNoticeSkipToSequenceNumber");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long SL2CodingNoticeSkipToSequenceNumber {
            get {
                return _SL2CodingNoticeSkipToSequenceNumber;
            }
            set {
                // Same setter sequence as the other counters: compare, report changing, store,
                // report changed.
                if( _SL2CodingNoticeSkipToSequenceNumber != value ) {
                    ReportPropertyChanging("SL2CodingNoticeSkipToSequenceNumber");
                    _SL2CodingNoticeSkipToSequenceNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SL2CodingNoticeSkipToSequenceNumber");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long PGL1CodingNoticeSkipToSequenceNumber {
            get {
                return _PGL1CodingNoticeSkipToSequenceNumber;
            }
            set {
                // Only a different value passes this test and reaches the change tracker.
                if( _PGL1CodingNoticeSkipToSequenceNumber != value ) {
                    ReportPropertyChanging("PGL1CodingNoticeSkipToSequenceNumber");
                    _PGL1CodingNoticeSkipToSequenceNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PGL1CodingNoticeSkipToSequenceNumber");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long PGL2CodingNoticeSkipToSequenceNumber {
            get {
                return _PGL2CodingNoticeSkipToSequenceNumber;
            }
            set {
                // Setting this counter never touches its PGL1 counterpart or any other notice
                // counter.
                if( _PGL2CodingNoticeSkipToSequenceNumber != value ) {
                    ReportPropertyChanging("PGL2CodingNoticeSkipToSequenceNumber");
                    _PGL2CodingNoticeSkipToSequenceNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PGL2CodingNoticeSkipToSequenceNumber");
                }
            }
        }

        /// <summary>
        /// This is the first of six payslip description strings that are not nullable. Unlike the
        /// client fields above, each of these rejects null, so to blank a description, assign ""
        /// instead.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string PeriodPaymentDescriptionOnPayslip {
            get {
                return _PeriodPaymentDescriptionOnPayslip;
            }
            set {
                if( _PeriodPaymentDescriptionOnPayslip != value ) {
                    ReportPropertyChanging("PeriodPaymentDescriptionOnPayslip");
                    // isNullable false: SetValidValue throws a ConstraintException for null, so a
                    // null from a caller never replaces the stored text.
                    _PeriodPaymentDescriptionOnPayslip = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("PeriodPaymentDescriptionOnPayslip");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string DailyPaymentDescriptionOnPayslip {
            get {
                return _DailyPaymentDescriptionOnPayslip;
            }
            set {
                if( _DailyPaymentDescriptionOnPayslip != value ) {
                    ReportPropertyChanging("DailyPaymentDescriptionOnPayslip");
                    // The description is stored verbatim. The setter does no trimming and applies
                    // no length rule.
                    _DailyPaymentDescriptionOnPayslip = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("DailyPaymentDescriptionOnPayslip");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string HourlyPaymentDescriptionOnPayslip {
            get {
                return _HourlyPaymentDescriptionOnPayslip;
            }
            set {
                if( _HourlyPaymentDescriptionOnPayslip != value ) {
                    ReportPropertyChanging("HourlyPaymentDescriptionOnPayslip");
                    // Null fails here in the same way as for the period description, and the field
                    // keeps its old value.
                    _HourlyPaymentDescriptionOnPayslip = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("HourlyPaymentDescriptionOnPayslip");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string PiecePaymentDescriptionOnPayslip {
            get {
                return _PiecePaymentDescriptionOnPayslip;
            }
            set {
                if( _PiecePaymentDescriptionOnPayslip != value ) {
                    ReportPropertyChanging("PiecePaymentDescriptionOnPayslip");
                    // Only a changed string raises the notifications; re-assigning identical text
                    // is a no-op.
                    _PiecePaymentDescriptionOnPayslip = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("PiecePaymentDescriptionOnPayslip");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string AdditionDescriptionOnPayslip {
            get {
                return _AdditionDescriptionOnPayslip;
            }
            set {
                if( _AdditionDescriptionOnPayslip != value ) {
                    ReportPropertyChanging("AdditionDescriptionOnPayslip");
                    // Non-nullable like the other descriptions, so null throws while "" is
                    // accepted.
                    _AdditionDescriptionOnPayslip = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("AdditionDescriptionOnPayslip");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string DeductionDescriptionOnPayslip {
            get {
                return _DeductionDescriptionOnPayslip;
            }
            set {
                if( _DeductionDescriptionOnPayslip != value ) {
                    ReportPropertyChanging("DeductionDescriptionOnPayslip");
                    // This is the last of the six non-nullable descriptions: null throws before
                    // the field is written, and any non-null string is stored as given.
                    _DeductionDescriptionOnPayslip = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("DeductionDescriptionOnPayslip");
                }
            }
        }
        #endregion
    }

}
