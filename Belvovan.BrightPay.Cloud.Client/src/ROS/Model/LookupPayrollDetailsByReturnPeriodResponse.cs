/*
 * Holds the response to a payroll-details lookup for one return period: the employer registration,
 * an optional agent number, the period, an optional last-updated time and version, a period
 * summary, and lists of payroll run details and validation errors. Instances come from the public
 * constructor, which rejects a null registration or period, or from Json.NET through the protected
 * constructor, which checks nothing. Equals and GetHashCode work field by field and compare lists
 * in element order. ToJson and ToString render the object. Validate reports length and pattern
 * problems as results rather than throwing.
 */
namespace Belvovan.ROS.Model
{
    #region Using Directives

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
    using Newtonsoft.Json.Converters;
    

    #endregion Using Directives

    /// <summary>
    /// Json.NET honours the DataMember names below, so JSON keys are camelCase;
    /// EmitDefaultValue=false leaves null properties out of ToJson output.
    /// </summary>
    [DataContract]
    public class LookupPayrollDetailsByReturnPeriodResponse : IEquatable<LookupPayrollDetailsByReturnPeriodResponse>, IValidatableObject
    {
        /// <summary>
        /// Get the number of PayrollRunDetails elements.
        /// </summary>
        public int PayrollRunDetailsCount { get { if (this.PayrollRunDetails != null) return this.PayrollRunDetails.Count; return 0; } }
        /// <summary>
        /// Gets the PayrollRunDetails element at the given index.
        /// </summary>
        public PayrollRunDetails GetPayrollRunDetails(int index) { return this.PayrollRunDetails[index]; }

        /// <summary>
        /// Get the number of ValidationErrors elements.
        /// </summary>
        public int ValidationErrorsCount { get { if (this.ValidationErrors != null) return this.ValidationErrors.Count; return 0; } }
        /// <summary>
        /// Gets the ValidationErrors element at the given index.
        /// </summary>
        public PayrollReturnError GetValidationError(int index) { return this.ValidationErrors[index]; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LookupPayrollDetailsByReturnPeriodResponse" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected LookupPayrollDetailsByReturnPeriodResponse() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="LookupPayrollDetailsByReturnPeriodResponse" /> class.
        /// </summary>
        /// <param name="employerReg">employerReg (required).</param>
        /// <param name="agentTAIN">agentTAIN.</param>
        /// <param name="returnPeriod">returnPeriod (required).</param>
        /// <param name="dateLastUpdated">dateLastUpdated.</param>
        /// <param name="version">version.</param>
        /// <param name="periodSummary">periodSummary.</param>
        /// <param name="payrollRunDetails">payrollRunDetails.</param>
        /// <param name="validationErrors">validationErrors.</param>
        public LookupPayrollDetailsByReturnPeriodResponse(string employerReg = default(string), string agentTAIN = default(string), ReturnPeriod returnPeriod = default(ReturnPeriod), DateTime? dateLastUpdated = default(DateTime?), string version = default(string), PeriodSummary periodSummary = default(PeriodSummary), List<PayrollRunDetails> payrollRunDetails = default(List<PayrollRunDetails>), List<PayrollReturnError> validationErrors = default(List<PayrollReturnError>))
        {
            // to ensure "employerReg" is required (not null)
            if (employerReg == null)
            {
                // This check runs before any assignment, so a failed construction leaves no partly
                // built object; if both required values are null, this employerReg message is the
                // one thrown.
                throw new InvalidDataException("employerReg is a required property for LookupPayrollDetailsByReturnPeriodResponse and cannot be null");
            }
            // The property setter is public, so callers can still set EmployerReg to null later;
            // only this constructor enforces the rule.
            this.EmployerReg = employerReg;
            // to ensure "returnPeriod" is required (not null)
            if (returnPeriod == null)
            {
                // A null returnPeriod throws InvalidDataException here, after EmployerReg has been
                // set on the discarded instance.
                throw new InvalidDataException("returnPeriod is a required property for LookupPayrollDetailsByReturnPeriodResponse and cannot be null");
            }
            // The optional values follow; any of them may be null, and the lists are stored as
            // given, so changes the caller makes to them show through this object.
            this.ReturnPeriod = returnPeriod;
            this.AgentTAIN = agentTAIN;
            this.DateLastUpdated = dateLastUpdated;
            this.Version = version;
            this.PeriodSummary = periodSummary;
            // A null list and an empty list differ here: PayrollRunDetailsCount gives 0 for both,
            // but Equals treats them as unequal.
            this.PayrollRunDetails = payrollRunDetails;
            this.ValidationErrors = validationErrors;
        }
        
        /// <summary>
        /// Gets or Sets EmployerReg
        /// </summary>
        [DataMember(Name="employerReg", EmitDefaultValue=false)]
        public string EmployerReg { get; set; }

        /// <summary>
        /// Gets or Sets AgentTAIN
        /// </summary>
        [DataMember(Name="agentTAIN", EmitDefaultValue=false)]
        public string AgentTAIN { get; set; }

        /// <summary>
        /// Gets or Sets ReturnPeriod
        /// </summary>
        [DataMember(Name="returnPeriod", EmitDefaultValue=false)]
        public ReturnPeriod ReturnPeriod { get; set; }

        /// <summary>
        /// Gets or Sets DateLastUpdated
        /// </summary>
        [DataMember(Name="dateLastUpdated", EmitDefaultValue=false)]
        public DateTime? DateLastUpdated { get; set; }

        /// <summary>
        /// Gets or Sets Version
        /// </summary>
        [DataMember(Name="version", EmitDefaultValue=false)]
        public string Version { get; set; }

        /// <summary>
        /// Gets or Sets PeriodSummary
        /// </summary>
        [DataMember(Name="periodSummary", EmitDefaultValue=false)]
        public PeriodSummary PeriodSummary { get; set; }

        /// <summary>
        /// Gets or Sets PayrollRunDetails
        /// </summary>
        [DataMember(Name="payrollRunDetails", EmitDefaultValue=false)]
        public List<PayrollRunDetails> PayrollRunDetails { get; set; }

        /// <summary>
        /// Gets or Sets ValidationErrors
        /// </summary>
        [DataMember(Name="validationErrors", EmitDefaultValue=false)]
        public List<PayrollReturnError> ValidationErrors { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // StringBuilder.Append of a null value appends nothing, so unset properties print as a
            // label with an empty value.
            var sb = new StringBuilder();
            sb.Append("class LookupPayrollDetailsByReturnPeriodResponse {\n");
            sb.Append("  EmployerReg: ").Append(EmployerReg).Append("\n");
            sb.Append("  AgentTAIN: ").Append(AgentTAIN).Append("\n");
            sb.Append("  ReturnPeriod: ").Append(ReturnPeriod).Append("\n");
            // The nullable DateTime is formatted with the current culture, so this line varies
            // between machines.
            sb.Append("  DateLastUpdated: ").Append(DateLastUpdated).Append("\n");
            sb.Append("  Version: ").Append(Version).Append("\n");
            sb.Append("  PeriodSummary: ").Append(PeriodSummary).Append("\n");
            // List<T>.ToString gives the type name, so the list's elements do not appear in this
            // text.
            sb.Append("  PayrollRunDetails: ").Append(PayrollRunDetails).Append("\n");
            sb.Append("  ValidationErrors: ").Append(ValidationErrors).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Nulls are left out because of EmitDefaultValue=false, so a round trip through JSON
            // gives back null properties rather than empty ones.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as-cast yields null for any other type, and the typed Equals then returns false.
            return this.Equals(input as LookupPayrollDetailsByReturnPeriodResponse);
        }

        /// <summary>
        /// Returns true if LookupPayrollDetailsByReturnPeriodResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of LookupPayrollDetailsByReturnPeriodResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(LookupPayrollDetailsByReturnPeriodResponse input)
        {
            // A null argument is unequal; a self-comparison passes through the field checks and
            // succeeds.
            if (input == null)
                return false;

            // Each scalar field matches when both sides are equal or both are null. Each list
            // matches when it is the same reference, or when both lists are non-null and
            // SequenceEqual finds the same elements in the same order. ReturnPeriod and
            // PeriodSummary use their own Equals.
            return 
                (
                    this.EmployerReg == input.EmployerReg ||
                    (this.EmployerReg != null &&
                    this.EmployerReg.Equals(input.EmployerReg))
                ) && 
                (
                    this.AgentTAIN == input.AgentTAIN ||
                    (this.AgentTAIN != null &&
                    this.AgentTAIN.Equals(input.AgentTAIN))
                ) && 
                (
                    this.ReturnPeriod == input.ReturnPeriod ||
                    (this.ReturnPeriod != null &&
                    this.ReturnPeriod.Equals(input.ReturnPeriod))
                ) && 
                (
                    this.DateLastUpdated == input.DateLastUpdated ||
                    (this.DateLastUpdated != null &&
                    this.DateLastUpdated.Equals(input.DateLastUpdated))
                ) && 
                (
                    this.Version == input.Version ||
                    (this.Version != null &&
                    this.Version.Equals(input.Version))
                ) && 
                (
                    this.PeriodSummary == input.PeriodSummary ||
                    (this.PeriodSummary != null &&
                    this.PeriodSummary.Equals(input.PeriodSummary))
                ) && 
                (
                    this.PayrollRunDetails == input.PayrollRunDetails ||
                    this.PayrollRunDetails != null &&
                    input.PayrollRunDetails != null &&
                    this.PayrollRunDetails.SequenceEqual(input.PayrollRunDetails)
                ) && 
                (
                    this.ValidationErrors == input.ValidationErrors ||
                    this.ValidationErrors != null &&
                    input.ValidationErrors != null &&
                    this.ValidationErrors.SequenceEqual(input.ValidationErrors)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Intermediate products can exceed int range; unchecked makes them wrap instead of
            // throwing OverflowException.
            unchecked // Overflow is fine, just wrap
            {
                // Starting at 41, each non-null field multiplies by 59 and adds its hash. With
                // only EmployerReg set to a string hashing to h, the result is 41*59 + h = 2419 +
                // h.
                int hashCode = 41;
                // Null fields are skipped entirely, not mixed in as zero, so the count of non-null
                // fields changes how many times the running value is multiplied.
                if (this.EmployerReg != null)
                    hashCode = (hashCode * 59) + this.EmployerReg.GetHashCode();
                if (this.AgentTAIN != null)
                    hashCode = (hashCode * 59) + this.AgentTAIN.GetHashCode();
                if (this.ReturnPeriod != null)
                    hashCode = (hashCode * 59) + this.ReturnPeriod.GetHashCode();
                // Equal DateTime values give equal hashes, matching the lifted == used in Equals.
                if (this.DateLastUpdated != null)
                    hashCode = (hashCode * 59) + this.DateLastUpdated.GetHashCode();
                if (this.Version != null)
                    hashCode = (hashCode * 59) + this.Version.GetHashCode();
                if (this.PeriodSummary != null)
                    hashCode = (hashCode * 59) + this.PeriodSummary.GetHashCode();
                // List hashes come from ListHash.Of rather than List.GetHashCode, which would
                // differ for two lists with the same contents.
                if (this.PayrollRunDetails != null)
                    hashCode = (hashCode * 59) + ListHash.Of(this.PayrollRunDetails);
                if (this.ValidationErrors != null)
                    hashCode = (hashCode * 59) + ListHash.Of(this.ValidationErrors);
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
            // EmployerReg (string) maxLength
            if(this.EmployerReg != null && this.EmployerReg.Length > 100)
            {
                // Only lengths above 100 are reported; a length of exactly 100 passes this check.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerReg, length must be less than 100.", new [] { "EmployerReg" });
            }

            // EmployerReg (string) minLength
            if(this.EmployerReg != null && this.EmployerReg.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerReg, length must be greater than 0.", new [] { "EmployerReg" });
            }

            // EmployerReg (string) pattern
            Regex regexEmployerReg = new Regex(@"[0-9]{7,8}[A-Wa-w][A-ITWXZa-itwxz ]?", RegexOptions.CultureInvariant);
            // Regex.Match is not anchored here, so a value passes when any part of it matches. For
            // example, "X1234567TZ" passes because "1234567T" is seven digits followed by a letter
            // in A to W.
            if (this.EmployerReg != null && false == regexEmployerReg.Match(this.EmployerReg).Success)
            {
                // Concatenating the Regex object adds its pattern text to the message, because
                // Regex.ToString returns the pattern.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerReg, must match a pattern of " + regexEmployerReg, new [] { "EmployerReg" });
            }

            // AgentTAIN (string) pattern
            Regex regexAgentTAIN = new Regex(@"[0-9]{5}[A-Wa-w]", RegexOptions.CultureInvariant);
            // A null AgentTAIN skips this check, so the agent number stays optional; the same
            // unanchored matching applies, so "12345A" and "x12345Ay" both pass.
            if (this.AgentTAIN != null && false == regexAgentTAIN.Match(this.AgentTAIN).Success)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for AgentTAIN, must match a pattern of " + regexAgentTAIN, new [] { "AgentTAIN" });
            }

            // Version (string) maxLength
            if(this.Version != null && this.Version.Length > 100)
            {
                // Version gets only length checks and no pattern, so any text of up to 100
                // characters passes.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for Version, length must be less than 100.", new [] { "Version" });
            }

            // Version (string) minLength
            if(this.Version != null && this.Version.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for Version, length must be greater than 0.", new [] { "Version" });
            }

            // Results are yielded lazily, so nothing is checked until the caller enumerates them.
            // Because Validate is an explicit interface implementation, callers reach it through
            // IValidatableObject or Validator.
            yield break;
        }
    }
}
