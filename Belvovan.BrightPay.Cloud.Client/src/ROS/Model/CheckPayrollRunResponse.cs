namespace Belvovan.ROS.Model
{
    #region Using Directives

    using System;
    using System.Linq;
    using System.Text;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    

    #endregion Using Directives

    /// <summary>
    /// Response to checking a submitted payroll run. It is serialized through the DataMember names
    /// below, and EmitDefaultValue=false leaves null members out of JSON output. The Count
    /// properties return 0 for a null list. The Get methods index the list directly, so they throw
    /// when it is null or the index is out of range.
    /// </summary>
    [DataContract]
    public class CheckPayrollRunResponse : IEquatable<CheckPayrollRunResponse>, IValidatableObject
    {
        /// <summary>
        /// Defines Status
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum StatusEnum
        {
            /// <summary>
            /// Enum NOTACKNOWLEDGED for value: NOT_ACKNOWLEDGED
            /// </summary>
            [EnumMember(Value = "NOT_ACKNOWLEDGED")]
            NOTACKNOWLEDGED = 1,

            /// <summary>
            /// Enum PENDING for value: PENDING
            /// </summary>
            [EnumMember(Value = "PENDING")]
            PENDING = 2,

            /// <summary>
            /// Enum COMPLETED for value: COMPLETED
            /// </summary>
            [EnumMember(Value = "COMPLETED")]
            COMPLETED = 3,

            /// <summary>
            /// Enum PROCESSED for value: PROCESSED
            /// </summary>
            [EnumMember(Value = "PROCESSED")]
            PROCESSED = 4
        }

        /// <summary>
        /// Get the number of Submissions elements.
        /// </summary>
        public int SubmissionsCount { get { if (this.Submissions != null) return this.Submissions.Count; return 0; } }
        /// <summary>
        /// Gets the Submissions element at the given index.
        /// </summary>
        public SubmissionStatus GetSubmissionStatus(int index) { return this.Submissions[index]; }

        /// <summary>
        /// Get the number of PayslipSummaries elements.
        /// </summary>
        public int PayslipSummariesCount { get { if (this.PayslipSummaries != null) return this.PayslipSummaries.Count; return 0; } }
        /// <summary>
        /// Gets the PayslipSummaries element at the given index.
        /// </summary>
        public PayslipSummary GetPayslipSummary(int index) { return this.PayslipSummaries[index]; }

        /// <summary>
        /// Get the number of ValidationErrors elements.
        /// </summary>
        public int ValidationErrorsCount { get { if (this.ValidationErrors != null) return this.ValidationErrors.Count; return 0; } }
        /// <summary>
        /// Gets the ValidationErrors element at the given index.
        /// </summary>
        public PayrollError GetValidationError(int index) { return this.ValidationErrors[index]; }

        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [DataMember(Name="status", EmitDefaultValue=false)]
        public StatusEnum Status { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckPayrollRunResponse" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected CheckPayrollRunResponse() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckPayrollRunResponse" /> class.
        /// </summary>
        /// <param name="status">status.</param>
        /// <param name="taxOnIncome">taxOnIncome.</param>
        /// <param name="prsi">prsi.</param>
        /// <param name="usc">usc.</param>
        /// <param name="lpt">lpt.</param>
        /// <param name="submissions">submissions.</param>
        /// <param name="validationErrors">validationErrors.</param>
        /// <param name="payslipSummaries">payslipSummaries.</param>
        public CheckPayrollRunResponse(StatusEnum status = default(StatusEnum), decimal? taxOnIncome = default(decimal?), decimal? prsi = default(decimal?), decimal? usc = default(decimal?), decimal? lpt = default(decimal?), List<SubmissionStatus> submissions = default(List<SubmissionStatus>), List<PayrollError> validationErrors = default(List<PayrollError>), List<PayslipSummary> payslipSummaries = default(List<PayslipSummary>))
        {
            // Status defaults to 0, which names no StatusEnum member. With EmitDefaultValue=false,
            // such a value is left out of JSON output.
            this.Status = status;
            this.TaxOnIncome = taxOnIncome;
            this.Prsi = prsi;
            this.Usc = usc;
            this.Lpt = lpt;
            // The lists are stored by reference, not copied, so later changes to the caller's list
            // show through this object.
            this.Submissions = submissions;
            this.ValidationErrors = validationErrors;
            this.PayslipSummaries = payslipSummaries;
        }
        
        /// <summary>
        /// Gets or Sets TaxOnIncome
        /// </summary>
        [DataMember(Name="taxOnIncome", EmitDefaultValue=false)]
        public decimal? TaxOnIncome { get; set; }

        /// <summary>
        /// Gets or Sets Prsi
        /// </summary>
        [DataMember(Name="prsi", EmitDefaultValue=false)]
        public decimal? Prsi { get; set; }

        /// <summary>
        /// Gets or Sets Usc
        /// </summary>
        [DataMember(Name="usc", EmitDefaultValue=false)]
        public decimal? Usc { get; set; }

        /// <summary>
        /// Gets or Sets Lpt
        /// </summary>
        [DataMember(Name="lpt", EmitDefaultValue=false)]
        public decimal? Lpt { get; set; }

        /// <summary>
        /// Gets or Sets Submissions
        /// </summary>
        [DataMember(Name="submissions", EmitDefaultValue=false)]
        public List<SubmissionStatus> Submissions { get; set; }

        /// <summary>
        /// Gets or Sets ValidationErrors
        /// </summary>
        [DataMember(Name="validationErrors", EmitDefaultValue=false)]
        public List<PayrollError> ValidationErrors { get; set; }

        /// <summary>
        /// Gets or Sets PayslipSummaries
        /// </summary>
        [DataMember(Name="payslipSummaries", EmitDefaultValue=false)]
        public List<PayslipSummary> PayslipSummaries { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class CheckPayrollRunResponse {\n");
            // Status prints as the member name, such as NOTACKNOWLEDGED. The JSON form uses the
            // EnumMember value NOT_ACKNOWLEDGED instead.
            sb.Append("  Status: ").Append(Status).Append("\n");
            // A null amount appends nothing, leaving the label with an empty value.
            sb.Append("  TaxOnIncome: ").Append(TaxOnIncome).Append("\n");
            sb.Append("  Prsi: ").Append(Prsi).Append("\n");
            sb.Append("  Usc: ").Append(Usc).Append("\n");
            sb.Append("  Lpt: ").Append(Lpt).Append("\n");
            // Appending a List writes its type name, not its elements.
            sb.Append("  Submissions: ").Append(Submissions).Append("\n");
            sb.Append("  ValidationErrors: ").Append(ValidationErrors).Append("\n");
            sb.Append("  PayslipSummaries: ").Append(PayslipSummaries).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // This uses the DataMember names and the StringEnumConverter on StatusEnum, so Status
            // is written as its EnumMember text and null members are left out.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast gives null for a null or unrelated object, so those compare unequal. A
            // derived instance is compared on these members only.
            return this.Equals(input as CheckPayrollRunResponse);
        }

        /// <summary>
        /// Returns true if CheckPayrollRunResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of CheckPayrollRunResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(CheckPayrollRunResponse input)
        {
            if (input == null)
                return false;

            // Decimal equality compares value, not scale, so 1.0m and 1.00m are equal. Lists are
            // equal when both are null or when they hold equal elements in the same order. A null
            // list and an empty list are not equal.
            return 
                (
                    this.Status == input.Status ||
                    this.Status.Equals(input.Status)
                ) && 
                (
                    this.TaxOnIncome == input.TaxOnIncome ||
                    (this.TaxOnIncome != null &&
                    this.TaxOnIncome.Equals(input.TaxOnIncome))
                ) && 
                (
                    this.Prsi == input.Prsi ||
                    (this.Prsi != null &&
                    this.Prsi.Equals(input.Prsi))
                ) && 
                (
                    this.Usc == input.Usc ||
                    (this.Usc != null &&
                    this.Usc.Equals(input.Usc))
                ) && 
                (
                    this.Lpt == input.Lpt ||
                    (this.Lpt != null &&
                    this.Lpt.Equals(input.Lpt))
                ) && 
                (
                    this.Submissions == input.Submissions ||
                    this.Submissions != null &&
                    input.Submissions != null &&
                    this.Submissions.SequenceEqual(input.Submissions)
                ) && 
                (
                    this.ValidationErrors == input.ValidationErrors ||
                    this.ValidationErrors != null &&
                    input.ValidationErrors != null &&
                    this.ValidationErrors.SequenceEqual(input.ValidationErrors)
                ) && 
                (
                    this.PayslipSummaries == input.PayslipSummaries ||
                    this.PayslipSummaries != null &&
                    input.PayslipSummaries != null &&
                    this.PayslipSummaries.SequenceEqual(input.PayslipSummaries)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // The hash uses seed 41 and factor 59, skipping null members. For example, Status
                // PENDING with every other member null gives 41 * 59 + 2 = 2421, because an
                // int-based enum hashes to its value.
                int hashCode = 41;
                hashCode = (hashCode * 59) + this.Status.GetHashCode();
                if (this.TaxOnIncome != null)
                    hashCode = (hashCode * 59) + this.TaxOnIncome.GetHashCode();
                if (this.Prsi != null)
                    hashCode = (hashCode * 59) + this.Prsi.GetHashCode();
                if (this.Usc != null)
                    hashCode = (hashCode * 59) + this.Usc.GetHashCode();
                if (this.Lpt != null)
                    hashCode = (hashCode * 59) + this.Lpt.GetHashCode();
                if (this.Submissions != null)
                    hashCode = (hashCode * 59) + ListHash.Of(this.Submissions);
                if (this.ValidationErrors != null)
                    hashCode = (hashCode * 59) + ListHash.Of(this.ValidationErrors);
                if (this.PayslipSummaries != null)
                    hashCode = (hashCode * 59) + ListHash.Of(this.PayslipSummaries);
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
            // This model declares no field constraints, so validation never yields a result.
            yield break;
        }
    }
}
