/*
 * Models one record that is exchanged as JSON through Newtonsoft, with each property tied to a
 * camelCase key by its DataMember name and dates passed through SwaggerDateConverter. The public
 * constructor throws InvalidDataException when a required value is null. The protected
 * parameterless constructor lets the deserializer fill properties without those checks. Count and
 * Get pairs give index access to the two rate lists, and a missing list counts as empty. Equality
 * and hashing cover every field, with lists compared element by element. Validate reports length,
 * range and pattern problems as ValidationResult items instead of throwing.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using SwaggerDateConverter = Belvovan.ROS.Client.SwaggerDateConverter;
namespace Belvovan.ROS.Model {
    /// <summary>
    /// RPN
    /// </summary>
    [DataContract]
    public class RPN :  IEquatable<RPN>, IValidatableObject
    {
        /// <summary>
        /// Counts the entries in UscRates and reports 0 when the list is null, so a caller can
        /// bound a loop over GetUscRate without its own null check. An empty list also gives 0.
        /// </summary>
        public int UscRatesCount
        {
            get
            {
                if (UscRates != null)
                    return UscRates.Count;
                return 0;
            }
        }
        /// <summary>
        /// Indexes UscRates directly, so valid indexes run from 0 to UscRatesCount - 1. With three
        /// rates, index 3 throws ArgumentOutOfRangeException from the list. When UscRates is null
        /// any call fails, so bound calls by UscRatesCount, which keeps a loop from running at all
        /// in that case.
        /// </summary>
        public USCRate GetUscRate(int index)
        {
            return UscRates[index];
        }
        /// <summary>
        /// Uses the same null-as-zero count as UscRatesCount, for TaxRates. The public constructor
        /// refuses a null TaxRates, but an object built by the JSON constructor or changed through
        /// the setter can still hold null.
        /// </summary>
        public int TaxRatesCount
        {
            get
            {
                if (TaxRates != null)
                    return TaxRates.Count;
                return 0;
            }
        }
        /// <summary>
        /// Pairs with TaxRatesCount the way GetUscRate pairs with UscRatesCount. It has no bounds
        /// or null handling of its own, so index must lie in 0 to TaxRatesCount - 1.
        /// </summary>
        public RPNTaxRate GetTaxRate(int index)
        {
            return TaxRates[index];
        }
        /// <summary>
        /// Defines IncomeTaxCalculationBasis
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum IncomeTaxCalculationBasisEnum
        {
            
            /// <summary>
            /// Enum CUMULATIVE for value: CUMULATIVE
            /// </summary>
            [EnumMember(Value = "CUMULATIVE")]
            CUMULATIVE = 1,
            
            /// <summary>
            /// Enum WEEK1 for value: WEEK_1
            /// </summary>
            [EnumMember(Value = "WEEK_1")]
            WEEK1 = 2,
            
            /// <summary>
            /// Enum EMERGENCY for value: EMERGENCY
            /// </summary>
            [EnumMember(Value = "EMERGENCY")]
            EMERGENCY = 3
        }

        /// <summary>
        /// Gets or Sets IncomeTaxCalculationBasis
        /// </summary>
        [DataMember(Name="incomeTaxCalculationBasis", EmitDefaultValue=false)]
        public IncomeTaxCalculationBasisEnum IncomeTaxCalculationBasis { get; set; }
        /// <summary>
        /// Defines UscStatus
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum UscStatusEnum
        {
            
            /// <summary>
            /// Enum ORDINARY for value: ORDINARY
            /// </summary>
            [EnumMember(Value = "ORDINARY")]
            ORDINARY = 1,
            
            /// <summary>
            /// Enum EXEMPT for value: EXEMPT
            /// </summary>
            [EnumMember(Value = "EXEMPT")]
            EXEMPT = 2
        }

        /// <summary>
        /// Gets or Sets UscStatus
        /// </summary>
        [DataMember(Name="uscStatus", EmitDefaultValue=false)]
        public UscStatusEnum UscStatus { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="RPN" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected RPN() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="RPN" /> class.
        /// </summary>
        /// <param name="rpnNumber">rpnNumber (required).</param>
        /// <param name="employeeID">employeeID (required).</param>
        /// <param name="rpnIssueDate">rpnIssueDate (required).</param>
        /// <param name="employerReference">employerReference.</param>
        /// <param name="name">name (required).</param>
        /// <param name="previousEmployeePPSN">previousEmployeePPSN.</param>
        /// <param name="effectiveDate">effectiveDate (required).</param>
        /// <param name="endDate">endDate (required).</param>
        /// <param name="employmentCessationDate">employmentCessationDate.</param>
        /// <param name="incomeTaxCalculationBasis">incomeTaxCalculationBasis.</param>
        /// <param name="exclusionOrder">exclusionOrder (default to false).</param>
        /// <param name="statePensionCont">statePensionCont (default to false).</param>
        /// <param name="yearlyTaxCredits">yearlyTaxCredits (required).</param>
        /// <param name="taxRates">taxRates (required).</param>
        /// <param name="payForIncomeTaxToDate">payForIncomeTaxToDate (required).</param>
        /// <param name="incomeTaxDeductedToDate">incomeTaxDeductedToDate (required).</param>
        /// <param name="uscStatus">uscStatus.</param>
        /// <param name="uscRates">uscRates.</param>
        /// <param name="payForUSCToDate">payForUSCToDate (required).</param>
        /// <param name="uscDeductedToDate">uscDeductedToDate (required).</param>
        /// <param name="lptToDeduct">lptToDeduct.</param>
        /// <param name="prsiExempt">prsiExempt (default to false).</param>
        /// <param name="prsiClass">prsiClass.</param>
        public RPN(string rpnNumber = null, RPNEmployeeID employeeID = null, DateTime? rpnIssueDate = null, string employerReference = null, RPNName name = null, string previousEmployeePPSN = null, DateTime? effectiveDate = null, DateTime? endDate = null, DateTime? employmentCessationDate = null, IncomeTaxCalculationBasisEnum incomeTaxCalculationBasis = default(IncomeTaxCalculationBasisEnum), bool? exclusionOrder = false, bool? statePensionCont = false, decimal? yearlyTaxCredits = null, List<RPNTaxRate> taxRates = null, decimal? payForIncomeTaxToDate = null, decimal? incomeTaxDeductedToDate = null, UscStatusEnum uscStatus = default(UscStatusEnum), List<USCRate> uscRates = null, decimal? payForUSCToDate = null, decimal? uscDeductedToDate = null, decimal? lptToDeduct = null, bool? prsiExempt = false, string prsiClass = null)
        {
            // to ensure "rpnNumber" is required (not null)
            if (rpnNumber == null) {
                // Each required check throws before later arguments are looked at. If both
                // rpnNumber and name are null, the message names only rpnNumber, and no object is
                // returned.
                throw new InvalidDataException("rpnNumber is a required property for RPN and cannot be null");
            } else {
                RpnNumber = rpnNumber;
            }
            // to ensure "employeeID" is required (not null)
            if (employeeID == null) {
                throw new InvalidDataException("employeeID is a required property for RPN and cannot be null");
            } else {
                EmployeeID = employeeID;
            }
            // to ensure "rpnIssueDate" is required (not null)
            if (rpnIssueDate == null) {
                // Only null is refused. Dates are not range-checked here or in Validate, so any
                // DateTime value is stored as given.
                throw new InvalidDataException("rpnIssueDate is a required property for RPN and cannot be null");
            } else {
                RpnIssueDate = rpnIssueDate;
            }
            // to ensure "name" is required (not null)
            if (name == null) {
                throw new InvalidDataException("name is a required property for RPN and cannot be null");
            } else {
                Name = name;
            }
            // to ensure "effectiveDate" is required (not null)
            if (effectiveDate == null) {
                throw new InvalidDataException("effectiveDate is a required property for RPN and cannot be null");
            } else {
                EffectiveDate = effectiveDate;
            }
            // to ensure "endDate" is required (not null)
            if (endDate == null) {
                throw new InvalidDataException("endDate is a required property for RPN and cannot be null");
            } else {
                // No order between effectiveDate and endDate is enforced, so an endDate earlier
                // than effectiveDate is accepted.
                EndDate = endDate;
            }

            // Stored without a null check because the enum is a value type. Leaving the argument
            // out gives default(IncomeTaxCalculationBasisEnum), which is 0 and matches none of the
            // named members, since those start at 1. With EmitDefaultValue=false, that 0 is also
            // left out when serialized.
            IncomeTaxCalculationBasis = incomeTaxCalculationBasis;
            // to ensure "yearlyTaxCredits" is required (not null)
            if (yearlyTaxCredits == null) {
                throw new InvalidDataException("yearlyTaxCredits is a required property for RPN and cannot be null");
            } else {
                // The ±999999999 bounds are applied only in Validate, not here, so a constructed
                // object can hold a value outside them.
                YearlyTaxCredits = yearlyTaxCredits;
            }
            // to ensure "taxRates" is required (not null)
            if (taxRates == null) {
                // Only null is refused, so an empty list passes. The caller's list reference is
                // stored, so later changes to that list show up in TaxRates, TaxRatesCount and the
                // equality and hash results.
                throw new InvalidDataException("taxRates is a required property for RPN and cannot be null");
            } else {
                TaxRates = taxRates;
            }
            // to ensure "payForIncomeTaxToDate" is required (not null)
            if (payForIncomeTaxToDate == null) {
                throw new InvalidDataException("payForIncomeTaxToDate is a required property for RPN and cannot be null");
            } else {
                PayForIncomeTaxToDate = payForIncomeTaxToDate;
            }
            // to ensure "incomeTaxDeductedToDate" is required (not null)
            if (incomeTaxDeductedToDate == null) {
                throw new InvalidDataException("incomeTaxDeductedToDate is a required property for RPN and cannot be null");
            } else {
                IncomeTaxDeductedToDate = incomeTaxDeductedToDate;
            }

            // Like IncomeTaxCalculationBasis, an omitted argument leaves 0, which is neither
            // ORDINARY nor EXEMPT.
            UscStatus = uscStatus;
            // to ensure "payForUSCToDate" is required (not null)
            if (payForUSCToDate == null) {
                throw new InvalidDataException("payForUSCToDate is a required property for RPN and cannot be null");
            } else {
                PayForUSCToDate = payForUSCToDate;
            }
            // to ensure "uscDeductedToDate" is required (not null)
            if (uscDeductedToDate == null) {
                throw new InvalidDataException("uscDeductedToDate is a required property for RPN and cannot be null");
            } else {
                UscDeductedToDate = uscDeductedToDate;
            }
            // Optional values are stored as given with no null check. A null stays null and,
            // because of EmitDefaultValue=false, is left out of the JSON output.
            this.EmployerReference = employerReference;
            this.PreviousEmployeePPSN = previousEmployeePPSN;
            this.EmploymentCessationDate = employmentCessationDate;
            // use default value if no "exclusionOrder" provided
            if (exclusionOrder == null)
            {
                // The signature defaults these booleans to false, and an explicit null is also
                // turned into false here. So after construction ExclusionOrder, StatePensionCont
                // and PrsiExempt hold a value until a setter assigns null.
                this.ExclusionOrder = false;
            }
            else
            {
                this.ExclusionOrder = exclusionOrder;
            }
            // use default value if no "statePensionCont" provided
            if (statePensionCont == null)
            {
                this.StatePensionCont = false;
            }
            else
            {
                this.StatePensionCont = statePensionCont;
            }
            // UscRates is optional, unlike TaxRates, so it may stay null. UscRatesCount and the
            // null branches in Equals and GetHashCode handle that case.
            this.UscRates = uscRates;
            // A null LptToDeduct is kept. The range checks in Validate compare false against null,
            // so a null value yields no result there.
            this.LptToDeduct = lptToDeduct;
            // use default value if no "prsiExempt" provided
            if (prsiExempt == null)
            {
                this.PrsiExempt = false;
            }
            else
            {
                this.PrsiExempt = prsiExempt;
            }
            // The PrsiClass pattern is checked only in Validate, so any string, including one that
            // fails the pattern, is accepted here.
            this.PrsiClass = prsiClass;
        }
        
        /// <summary>
        /// Gets or Sets RpnNumber
        /// </summary>
        [DataMember(Name="rpnNumber", EmitDefaultValue=false)]
        public string RpnNumber { get; set; }

        /// <summary>
        /// Gets or Sets EmployeeID
        /// </summary>
        [DataMember(Name="employeeID", EmitDefaultValue=false)]
        public RPNEmployeeID EmployeeID { get; set; }

        /// <summary>
        /// Gets or Sets RpnIssueDate
        /// </summary>
        [DataMember(Name="rpnIssueDate", EmitDefaultValue=false)]
        [JsonConverter(typeof(SwaggerDateConverter))]
        public DateTime? RpnIssueDate { get; set; }

        /// <summary>
        /// Gets or Sets EmployerReference
        /// </summary>
        [DataMember(Name="employerReference", EmitDefaultValue=false)]
        public string EmployerReference { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public RPNName Name { get; set; }

        /// <summary>
        /// Gets or Sets PreviousEmployeePPSN
        /// </summary>
        [DataMember(Name="previousEmployeePPSN", EmitDefaultValue=false)]
        public string PreviousEmployeePPSN { get; set; }

        /// <summary>
        /// Gets or Sets EffectiveDate
        /// </summary>
        [DataMember(Name="effectiveDate", EmitDefaultValue=false)]
        [JsonConverter(typeof(SwaggerDateConverter))]
        public DateTime? EffectiveDate { get; set; }

        /// <summary>
        /// Gets or Sets EndDate
        /// </summary>
        [DataMember(Name="endDate", EmitDefaultValue=false)]
        [JsonConverter(typeof(SwaggerDateConverter))]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or Sets EmploymentCessationDate
        /// </summary>
        [DataMember(Name="employmentCessationDate", EmitDefaultValue=false)]
        [JsonConverter(typeof(SwaggerDateConverter))]
        public DateTime? EmploymentCessationDate { get; set; }

        /// <summary>
        /// Gets or Sets ExclusionOrder
        /// </summary>
        [DataMember(Name="exclusionOrder", EmitDefaultValue=false)]
        public bool? ExclusionOrder { get; set; }

        /// <summary>
        /// Gets or Sets StatePensionCont
        /// </summary>
        [DataMember(Name="statePensionCont", EmitDefaultValue=false)]
        public bool? StatePensionCont { get; set; }

        /// <summary>
        /// Gets or Sets YearlyTaxCredits
        /// </summary>
        [DataMember(Name="yearlyTaxCredits", EmitDefaultValue=false)]
        public decimal? YearlyTaxCredits { get; set; }

        /// <summary>
        /// Gets or Sets TaxRates
        /// </summary>
        [DataMember(Name="taxRates", EmitDefaultValue=false)]
        public List<RPNTaxRate> TaxRates { get; set; }

        /// <summary>
        /// Gets or Sets PayForIncomeTaxToDate
        /// </summary>
        [DataMember(Name="payForIncomeTaxToDate", EmitDefaultValue=false)]
        public decimal? PayForIncomeTaxToDate { get; set; }

        /// <summary>
        /// Gets or Sets IncomeTaxDeductedToDate
        /// </summary>
        [DataMember(Name="incomeTaxDeductedToDate", EmitDefaultValue=false)]
        public decimal? IncomeTaxDeductedToDate { get; set; }

        /// <summary>
        /// Gets or Sets UscRates
        /// </summary>
        [DataMember(Name="uscRates", EmitDefaultValue=false)]
        public List<USCRate> UscRates { get; set; }

        /// <summary>
        /// Gets or Sets PayForUSCToDate
        /// </summary>
        [DataMember(Name="payForUSCToDate", EmitDefaultValue=false)]
        public decimal? PayForUSCToDate { get; set; }

        /// <summary>
        /// Gets or Sets UscDeductedToDate
        /// </summary>
        [DataMember(Name="uscDeductedToDate", EmitDefaultValue=false)]
        public decimal? UscDeductedToDate { get; set; }

        /// <summary>
        /// Gets or Sets LptToDeduct
        /// </summary>
        [DataMember(Name="lptToDeduct", EmitDefaultValue=false)]
        public decimal? LptToDeduct { get; set; }

        /// <summary>
        /// Gets or Sets PrsiExempt
        /// </summary>
        [DataMember(Name="prsiExempt", EmitDefaultValue=false)]
        public bool? PrsiExempt { get; set; }

        /// <summary>
        /// Gets or Sets PrsiClass
        /// </summary>
        [DataMember(Name="prsiClass", EmitDefaultValue=false)]
        public string PrsiClass { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds one labelled line per property in declaration order, for logging or debugging
            // rather than for parsing back.
            var sb = new StringBuilder();
            sb.Append("class RPN {\n");
            // Appending a null string or an empty nullable adds nothing, so a missing value shows
            // as its label followed directly by the line break.
            sb.Append("  RpnNumber: ").Append(RpnNumber).Append("\n");
            // Nested objects are rendered through their own ToString, so what appears here depends
            // on those types.
            sb.Append("  EmployeeID: ").Append(EmployeeID).Append("\n");
            // Nullable dates are formatted with the current culture, so the same object can print
            // differently on machines with other settings.
            sb.Append("  RpnIssueDate: ").Append(RpnIssueDate).Append("\n");
            sb.Append("  EmployerReference: ").Append(EmployerReference).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  PreviousEmployeePPSN: ").Append(PreviousEmployeePPSN).Append("\n");
            sb.Append("  EffectiveDate: ").Append(EffectiveDate).Append("\n");
            sb.Append("  EndDate: ").Append(EndDate).Append("\n");
            sb.Append("  EmploymentCessationDate: ").Append(EmploymentCessationDate).Append("\n");
            // Enums print their member name, and the unset value 0 prints as the number 0.
            sb.Append("  IncomeTaxCalculationBasis: ").Append(IncomeTaxCalculationBasis).Append("\n");
            sb.Append("  ExclusionOrder: ").Append(ExclusionOrder).Append("\n");
            sb.Append("  StatePensionCont: ").Append(StatePensionCont).Append("\n");
            sb.Append("  YearlyTaxCredits: ").Append(YearlyTaxCredits).Append("\n");
            // Lists are appended through List<T>.ToString, which gives the type name rather than
            // the entries. Read TaxRates or UscRates directly to see their contents.
            sb.Append("  TaxRates: ").Append(TaxRates).Append("\n");
            sb.Append("  PayForIncomeTaxToDate: ").Append(PayForIncomeTaxToDate).Append("\n");
            sb.Append("  IncomeTaxDeductedToDate: ").Append(IncomeTaxDeductedToDate).Append("\n");
            sb.Append("  UscStatus: ").Append(UscStatus).Append("\n");
            sb.Append("  UscRates: ").Append(UscRates).Append("\n");
            sb.Append("  PayForUSCToDate: ").Append(PayForUSCToDate).Append("\n");
            sb.Append("  UscDeductedToDate: ").Append(UscDeductedToDate).Append("\n");
            sb.Append("  LptToDeduct: ").Append(LptToDeduct).Append("\n");
            sb.Append("  PrsiExempt: ").Append(PrsiExempt).Append("\n");
            sb.Append("  PrsiClass: ").Append(PrsiClass).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Serializes with Newtonsoft using the attributes above. DataMember supplies the key
            // names, null members are omitted, StringEnumConverter writes EnumMember values such
            // as WEEK_1 for WEEK1, and dates go through SwaggerDateConverter.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast yields null for null or any object that is not an RPN, and the typed
            // overload returns false for null. So comparing with a string or another model gives
            // false rather than throwing.
            return this.Equals(input as RPN);
        }

        /// <summary>
        /// Returns true if RPN instances are equal
        /// </summary>
        /// <param name="input">Instance of RPN to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(RPN input)
        {
            // A null argument is never equal. The checks below then handle each field's own null
            // cases.
            if (input == null)
                return false;

            // Each field matches when == holds, which also covers both sides being null, or when
            // this side is non-null and its Equals agrees. The && chain stops at the first field
            // that differs. Lists match when they are the same instance or both are non-null and
            // SequenceEqual compares their elements in order. So [a, b] and [b, a] differ, and a
            // null list never equals an empty one. Enums compare by underlying value.
            return 
                (
                    this.RpnNumber == input.RpnNumber ||
                    (this.RpnNumber != null &&
                    this.RpnNumber.Equals(input.RpnNumber))
                ) && 
                (
                    this.EmployeeID == input.EmployeeID ||
                    (this.EmployeeID != null &&
                    this.EmployeeID.Equals(input.EmployeeID))
                ) && 
                (
                    this.RpnIssueDate == input.RpnIssueDate ||
                    (this.RpnIssueDate != null &&
                    this.RpnIssueDate.Equals(input.RpnIssueDate))
                ) && 
                (
                    this.EmployerReference == input.EmployerReference ||
                    (this.EmployerReference != null &&
                    this.EmployerReference.Equals(input.EmployerReference))
                ) && 
                (
                    this.Name == input.Name ||
                    (this.Name != null &&
                    this.Name.Equals(input.Name))
                ) && 
                (
                    this.PreviousEmployeePPSN == input.PreviousEmployeePPSN ||
                    (this.PreviousEmployeePPSN != null &&
                    this.PreviousEmployeePPSN.Equals(input.PreviousEmployeePPSN))
                ) && 
                (
                    this.EffectiveDate == input.EffectiveDate ||
                    (this.EffectiveDate != null &&
                    this.EffectiveDate.Equals(input.EffectiveDate))
                ) && 
                (
                    this.EndDate == input.EndDate ||
                    (this.EndDate != null &&
                    this.EndDate.Equals(input.EndDate))
                ) && 
                (
                    this.EmploymentCessationDate == input.EmploymentCessationDate ||
                    (this.EmploymentCessationDate != null &&
                    this.EmploymentCessationDate.Equals(input.EmploymentCessationDate))
                ) && 
                (
                    this.IncomeTaxCalculationBasis == input.IncomeTaxCalculationBasis ||
                    this.IncomeTaxCalculationBasis.Equals(input.IncomeTaxCalculationBasis)
                ) && 
                (
                    this.ExclusionOrder == input.ExclusionOrder ||
                    (this.ExclusionOrder != null &&
                    this.ExclusionOrder.Equals(input.ExclusionOrder))
                ) && 
                (
                    this.StatePensionCont == input.StatePensionCont ||
                    (this.StatePensionCont != null &&
                    this.StatePensionCont.Equals(input.StatePensionCont))
                ) && 
                (
                    this.YearlyTaxCredits == input.YearlyTaxCredits ||
                    (this.YearlyTaxCredits != null &&
                    this.YearlyTaxCredits.Equals(input.YearlyTaxCredits))
                ) && 
                (
                    this.TaxRates == input.TaxRates ||
                    this.TaxRates != null && input.TaxRates != null &&
                    this.TaxRates.SequenceEqual(input.TaxRates)
                ) && 
                (
                    this.PayForIncomeTaxToDate == input.PayForIncomeTaxToDate ||
                    (this.PayForIncomeTaxToDate != null &&
                    this.PayForIncomeTaxToDate.Equals(input.PayForIncomeTaxToDate))
                ) && 
                (
                    this.IncomeTaxDeductedToDate == input.IncomeTaxDeductedToDate ||
                    (this.IncomeTaxDeductedToDate != null &&
                    this.IncomeTaxDeductedToDate.Equals(input.IncomeTaxDeductedToDate))
                ) && 
                (
                    this.UscStatus == input.UscStatus ||
                    this.UscStatus.Equals(input.UscStatus)
                ) && 
                (
                    this.UscRates == input.UscRates ||
                    this.UscRates != null && input.UscRates != null &&
                    this.UscRates.SequenceEqual(input.UscRates)
                ) && 
                (
                    this.PayForUSCToDate == input.PayForUSCToDate ||
                    (this.PayForUSCToDate != null &&
                    this.PayForUSCToDate.Equals(input.PayForUSCToDate))
                ) && 
                (
                    this.UscDeductedToDate == input.UscDeductedToDate ||
                    (this.UscDeductedToDate != null &&
                    this.UscDeductedToDate.Equals(input.UscDeductedToDate))
                ) && 
                (
                    this.LptToDeduct == input.LptToDeduct ||
                    (this.LptToDeduct != null &&
                    this.LptToDeduct.Equals(input.LptToDeduct))
                ) && 
                (
                    this.PrsiExempt == input.PrsiExempt ||
                    (this.PrsiExempt != null &&
                    this.PrsiExempt.Equals(input.PrsiExempt))
                ) && 
                (
                    this.PrsiClass == input.PrsiClass ||
                    (this.PrsiClass != null &&
                    this.PrsiClass.Equals(input.PrsiClass))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Overflow from the repeated multiplication wraps instead of throwing, even if the
            // project turns on checked arithmetic.
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41, then folds in each field in a fixed order as hash * 59 +
                // fieldHash. Null fields are skipped rather than adding a zero term. For two
                // fields with hashes 5 and 7: (41 * 59 + 5) * 59 + 7 = 2424 * 59 + 7 = 143023.
                int hashCode = 41;
                if (this.RpnNumber != null)
                    hashCode = hashCode * 59 + this.RpnNumber.GetHashCode();
                if (this.EmployeeID != null)
                    hashCode = hashCode * 59 + this.EmployeeID.GetHashCode();
                if (this.RpnIssueDate != null)
                    hashCode = hashCode * 59 + this.RpnIssueDate.GetHashCode();
                if (this.EmployerReference != null)
                    hashCode = hashCode * 59 + this.EmployerReference.GetHashCode();
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                if (this.PreviousEmployeePPSN != null)
                    hashCode = hashCode * 59 + this.PreviousEmployeePPSN.GetHashCode();
                if (this.EffectiveDate != null)
                    hashCode = hashCode * 59 + this.EffectiveDate.GetHashCode();
                if (this.EndDate != null)
                    hashCode = hashCode * 59 + this.EndDate.GetHashCode();
                if (this.EmploymentCessationDate != null)
                    hashCode = hashCode * 59 + this.EmploymentCessationDate.GetHashCode();
                // Enum fields are always folded in because they cannot be null. An unset enum
                // contributes the hash of 0.
                hashCode = hashCode * 59 + this.IncomeTaxCalculationBasis.GetHashCode();
                if (this.ExclusionOrder != null)
                    hashCode = hashCode * 59 + this.ExclusionOrder.GetHashCode();
                if (this.StatePensionCont != null)
                    hashCode = hashCode * 59 + this.StatePensionCont.GetHashCode();
                if (this.YearlyTaxCredits != null)
                    hashCode = hashCode * 59 + this.YearlyTaxCredits.GetHashCode();
                // Lists are hashed through ListHash.Of rather than List<T>.GetHashCode, which
                // would depend on the instance rather than the contents. A null list adds nothing.
                if (this.TaxRates != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.TaxRates);
                if (this.PayForIncomeTaxToDate != null)
                    hashCode = hashCode * 59 + this.PayForIncomeTaxToDate.GetHashCode();
                if (this.IncomeTaxDeductedToDate != null)
                    hashCode = hashCode * 59 + this.IncomeTaxDeductedToDate.GetHashCode();
                hashCode = hashCode * 59 + this.UscStatus.GetHashCode();
                if (this.UscRates != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.UscRates);
                if (this.PayForUSCToDate != null)
                    hashCode = hashCode * 59 + this.PayForUSCToDate.GetHashCode();
                if (this.UscDeductedToDate != null)
                    hashCode = hashCode * 59 + this.UscDeductedToDate.GetHashCode();
                if (this.LptToDeduct != null)
                    hashCode = hashCode * 59 + this.LptToDeduct.GetHashCode();
                if (this.PrsiExempt != null)
                    hashCode = hashCode * 59 + this.PrsiExempt.GetHashCode();
                if (this.PrsiClass != null)
                    hashCode = hashCode * 59 + this.PrsiClass.GetHashCode();
                // Every property is settable and feeds this hash. Changing one after the object
                // goes into a HashSet or becomes a dictionary key leaves it filed under its old
                // hash.
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {

            // RpnNumber (string) maxLength
            if (this.RpnNumber != null && this.RpnNumber.Length > 20)
            {
                // Validate is an iterator, so checks run only as the caller enumerates, and one
                // property can produce several results. It is an explicit interface member,
                // reached only through an IValidatableObject reference. For this check, lengths up
                // to and including 20 pass, and 21 characters yield this result.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for RpnNumber, length must be less than 20.", new [] { "RpnNumber" });
            }

            // RpnNumber (string) minLength
            if (this.RpnNumber != null && this.RpnNumber.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for RpnNumber, length must be greater than 0.", new [] { "RpnNumber" });
            }

            // RpnNumber (string) pattern
            Regex regexRpnNumber = new Regex(@"^[A-Za-z0-9_\\-]*\z", RegexOptions.CultureInvariant);
            // The pattern is anchored by ^ and \z, so every character must come from the class.
            // For example, AB-12_3 passes and AB 12 fails on the space. The * lets an empty string
            // through. A new Regex is built on each enumeration.
            if (this.RpnNumber != null && false == regexRpnNumber.Match(this.RpnNumber).Success)
            {
                // Concatenating the Regex uses its ToString, which returns the pattern text, so
                // the message shows the expression that was applied.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for RpnNumber, must match a pattern of " + regexRpnNumber, new [] { "RpnNumber" });
            }

            // EmployerReference (string) maxLength
            if (this.EmployerReference != null && this.EmployerReference.Length > 50)
            {
                // Up to 50 characters pass, and 51 characters yield this result.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerReference, length must be less than 50.", new [] { "EmployerReference" });
            }

            // EmployerReference (string) minLength
            if (this.EmployerReference != null && this.EmployerReference.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerReference, length must be greater than 0.", new [] { "EmployerReference" });
            }

            // EmployerReference (string) pattern
            Regex regexEmployerReference = new Regex(@"[A-Za-z0-9áéíóúÁÉÍÓÚ =_^,~!\/'@:;£€$#%&\""'<>\\\\.*()\\[\\]{}+-?|]*", RegexOptions.CultureInvariant);
            if (this.EmployerReference != null && false == regexEmployerReference.Match(this.EmployerReference).Success)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerReference, must match a pattern of " + regexEmployerReference, new [] { "EmployerReference" });
            }

            // PreviousEmployeePPSN (string) maxLength
            if (this.PreviousEmployeePPSN != null && this.PreviousEmployeePPSN.Length > 10)
            {
                // Together with the next check, this keeps the length within 8 to 10. Seven
                // characters yield the minimum message and 11 the maximum one, while 8, 9 and 10
                // pass both.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PreviousEmployeePPSN, length must be less than 10.", new [] { "PreviousEmployeePPSN" });
            }

            // PreviousEmployeePPSN (string) minLength
            if (this.PreviousEmployeePPSN != null && this.PreviousEmployeePPSN.Length < 8)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PreviousEmployeePPSN, length must be greater than 8.", new [] { "PreviousEmployeePPSN" });
            }

            // PreviousEmployeePPSN (string) pattern
            Regex regexPreviousEmployeePPSN = new Regex(@"[0-9A-Za-z]*", RegexOptions.CultureInvariant);
            if (this.PreviousEmployeePPSN != null && false == regexPreviousEmployeePPSN.Match(this.PreviousEmployeePPSN).Success)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PreviousEmployeePPSN, must match a pattern of " + regexPreviousEmployeePPSN, new [] { "PreviousEmployeePPSN" });
            }

            // YearlyTaxCredits (decimal) maximum
            if(this.YearlyTaxCredits > 999999999.99m)
            {
                // Lifted decimal? comparisons are false when the value is null, so a null
                // YearlyTaxCredits passes both range checks. The public constructor refuses null,
                // but a deserialized object can hold one when the key is absent.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for YearlyTaxCredits, must be a value less than or equal to 999999999.99.", new [] { "YearlyTaxCredits" });
            }

            // YearlyTaxCredits (decimal) minimum
            if(this.YearlyTaxCredits < -999999999.0m)
            {
                // The lower bound is -999999999.0 while the upper is 999999999.99, so -999999999.5
                // fails here and 999999999.5 passes the check above.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for YearlyTaxCredits, must be a value greater than or equal to -999999999.", new [] { "YearlyTaxCredits" });
            }

            // PayForIncomeTaxToDate (decimal) maximum
            if(this.PayForIncomeTaxToDate > 999999999.99m)
            {
                // Same bounds as YearlyTaxCredits: 1000000000 yields this result, and 999999999.99
                // passes.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PayForIncomeTaxToDate, must be a value less than or equal to 999999999.99.", new [] { "PayForIncomeTaxToDate" });
            }

            // PayForIncomeTaxToDate (decimal) minimum
            if(this.PayForIncomeTaxToDate < -999999999.0m)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PayForIncomeTaxToDate, must be a value greater than or equal to -999999999.", new [] { "PayForIncomeTaxToDate" });
            }

            // IncomeTaxDeductedToDate (decimal) maximum
            if(this.IncomeTaxDeductedToDate > 999999999.99m)
            {
                // Same pair of bounds again. A null value skips both checks because the lifted
                // comparison is false.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for IncomeTaxDeductedToDate, must be a value less than or equal to 999999999.99.", new [] { "IncomeTaxDeductedToDate" });
            }

            // IncomeTaxDeductedToDate (decimal) minimum
            if(this.IncomeTaxDeductedToDate < -999999999.0m)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for IncomeTaxDeductedToDate, must be a value greater than or equal to -999999999.", new [] { "IncomeTaxDeductedToDate" });
            }

            // PayForUSCToDate (decimal) maximum
            if(this.PayForUSCToDate > 999999999.99m)
            {
                // Same bounds: 999999999.991 exceeds the maximum and yields this result, while
                // 999999999.99 does not.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PayForUSCToDate, must be a value less than or equal to 999999999.99.", new [] { "PayForUSCToDate" });
            }

            // PayForUSCToDate (decimal) minimum
            if(this.PayForUSCToDate < -999999999.0m)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PayForUSCToDate, must be a value greater than or equal to -999999999.", new [] { "PayForUSCToDate" });
            }

            // UscDeductedToDate (decimal) maximum
            if(this.UscDeductedToDate > 999999999.99m)
            {
                // Same bounds. Values in range produce nothing, so a valid object makes the
                // enumeration end without any results.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for UscDeductedToDate, must be a value less than or equal to 999999999.99.", new [] { "UscDeductedToDate" });
            }

            // UscDeductedToDate (decimal) minimum
            if(this.UscDeductedToDate < -999999999.0m)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for UscDeductedToDate, must be a value greater than or equal to -999999999.", new [] { "UscDeductedToDate" });
            }

            // LptToDeduct (decimal) maximum
            if(this.LptToDeduct > 999999999.99m)
            {
                // LptToDeduct is optional and often null, and a null value passes both of its
                // range checks without any result.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for LptToDeduct, must be a value less than or equal to 999999999.99.", new [] { "LptToDeduct" });
            }

            // LptToDeduct (decimal) minimum
            if(this.LptToDeduct < -999999999.0m)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for LptToDeduct, must be a value greater than or equal to -999999999.", new [] { "LptToDeduct" });
            }

            // PrsiClass (string) pattern
            Regex regexPrsiClass = new Regex(@"[A-Za-z][0-9A-Za-z ]?", RegexOptions.CultureInvariant);
            if (this.PrsiClass != null && false == regexPrsiClass.Match(this.PrsiClass).Success)
            {
                // PrsiClass has a pattern check but no length check in Validate. A null PrsiClass
                // skips the test entirely.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PrsiClass, must match a pattern of " + regexPrsiClass, new [] { "PrsiClass" });
            }
        }
    }
}
