using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Belvovan.ROS.Model
{
    /// <summary>
    /// Total monetary amounts of each ROS file/data type that is included within a submission.
    /// </summary>
    [DataContract]
    public class SubmissionSummary :  IEquatable<SubmissionSummary>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SubmissionSummary" /> class.
        /// </summary>
        /// <param name="taxOnIncome">The total monetary amount of Tax on Income (Income Tax) deducted, for the file/period of data being submitted. (required).</param>
        /// <param name="prsi">The total monetary amount of Pay Related Social Insurance (PRSI) deducted, for the file/period of data being submitted. (required).</param>
        /// <param name="usc">The total monetary amount of Universal Social Charge (USC) deducted, for the file/period of data being submitted. (required).</param>
        /// <param name="lpt">The total monetary amount of Local Property Tax (LPT) deducted, for the file/period of data being submitted. (required).</param>
        /// <param name="payslipCount">The total number of payslips included within a submission. (required).</param>
        /// <param name="payslipToDeleteCount">The total number of payslips within a submission designated for deletion. (required).</param>
        [JsonConstructorAttribute]
        protected SubmissionSummary() { }
        /// <summary>
        /// All six totals must be supplied, and zero is accepted for each one. Deserialization uses
        /// the protected parameterless constructor and bypasses these checks. The counts are long,
        /// so they can exceed int range.
        /// </summary>
        public SubmissionSummary(decimal? taxOnIncome = default(decimal?), decimal? prsi = default(decimal?), decimal? usc = default(decimal?), decimal? lpt = default(decimal?), long? payslipCount = default(long?), long? payslipToDeleteCount = default(long?))
        {
            // to ensure "taxOnIncome" is required (not null)
            if (taxOnIncome == null)
            {
                // The checks run in parameter order: taxOnIncome, prsi, usc, lpt, payslipCount,
                // then payslipToDeleteCount. The exception names only the first null it meets, and
                // the partly built instance is discarded.
                throw new InvalidDataException("taxOnIncome is a required property for SubmissionSummary and cannot be null");
            }
            else
            {
                this.TaxOnIncome = taxOnIncome;
            }
            // to ensure "prsi" is required (not null)
            if (prsi == null)
            {
                throw new InvalidDataException("prsi is a required property for SubmissionSummary and cannot be null");
            }
            else
            {
                this.Prsi = prsi;
            }
            // to ensure "usc" is required (not null)
            if (usc == null)
            {
                throw new InvalidDataException("usc is a required property for SubmissionSummary and cannot be null");
            }
            else
            {
                this.Usc = usc;
            }
            // to ensure "lpt" is required (not null)
            if (lpt == null)
            {
                throw new InvalidDataException("lpt is a required property for SubmissionSummary and cannot be null");
            }
            else
            {
                this.Lpt = lpt;
            }
            // to ensure "payslipCount" is required (not null)
            if (payslipCount == null)
            {
                throw new InvalidDataException("payslipCount is a required property for SubmissionSummary and cannot be null");
            }
            else
            {
                // Nothing here relates PayslipToDeleteCount to PayslipCount. Either one may be
                // larger.
                this.PayslipCount = payslipCount;
            }
            // to ensure "payslipToDeleteCount" is required (not null)
            if (payslipToDeleteCount == null)
            {
                throw new InvalidDataException("payslipToDeleteCount is a required property for SubmissionSummary and cannot be null");
            }
            else
            {
                this.PayslipToDeleteCount = payslipToDeleteCount;
            }
        }
        
        /// <summary>
        /// The total monetary amount of Tax on Income (Income Tax) deducted, for the file/period of data being submitted.
        /// </summary>
        /// <value>The total monetary amount of Tax on Income (Income Tax) deducted, for the file/period of data being submitted.</value>
        [DataMember(Name="taxOnIncome", EmitDefaultValue=false)]
        public decimal? TaxOnIncome { get; set; }

        /// <summary>
        /// The total monetary amount of Pay Related Social Insurance (PRSI) deducted, for the file/period of data being submitted.
        /// </summary>
        /// <value>The total monetary amount of Pay Related Social Insurance (PRSI) deducted, for the file/period of data being submitted.</value>
        [DataMember(Name="prsi", EmitDefaultValue=false)]
        public decimal? Prsi { get; set; }

        /// <summary>
        /// The total monetary amount of Universal Social Charge (USC) deducted, for the file/period of data being submitted.
        /// </summary>
        /// <value>The total monetary amount of Universal Social Charge (USC) deducted, for the file/period of data being submitted.</value>
        [DataMember(Name="usc", EmitDefaultValue=false)]
        public decimal? Usc { get; set; }

        /// <summary>
        /// The total monetary amount of Local Property Tax (LPT) deducted, for the file/period of data being submitted.
        /// </summary>
        /// <value>The total monetary amount of Local Property Tax (LPT) deducted, for the file/period of data being submitted.</value>
        [DataMember(Name="lpt", EmitDefaultValue=false)]
        public decimal? Lpt { get; set; }

        /// <summary>
        /// The total number of payslips included within a submission.
        /// </summary>
        /// <value>The total number of payslips included within a submission.</value>
        [DataMember(Name="payslipCount", EmitDefaultValue=false)]
        public long? PayslipCount { get; set; }

        /// <summary>
        /// The total number of payslips within a submission designated for deletion.
        /// </summary>
        /// <value>The total number of payslips within a submission designated for deletion.</value>
        [DataMember(Name="payslipToDeleteCount", EmitDefaultValue=false)]
        public long? PayslipToDeleteCount { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Each value is appended through its ToString, so decimals follow the current culture
            // and may print with a comma separator. A null total prints nothing after its label.
            var sb = new StringBuilder();
            sb.Append("class SubmissionSummary {\n");
            sb.Append("  TaxOnIncome: ").Append(TaxOnIncome).Append("\n");
            sb.Append("  Prsi: ").Append(Prsi).Append("\n");
            sb.Append("  Usc: ").Append(Usc).Append("\n");
            sb.Append("  Lpt: ").Append(Lpt).Append("\n");
            sb.Append("  PayslipCount: ").Append(PayslipCount).Append("\n");
            sb.Append("  PayslipToDeleteCount: ").Append(PayslipToDeleteCount).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Zero totals and zero counts are still written, because the default for decimal? and
            // long? is null. Only null values are omitted. Property names follow the DataMember
            // names, such as "taxOnIncome" and "payslipToDeleteCount".
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as SubmissionSummary);
        }

        /// <summary>
        /// Returns true if SubmissionSummary instances are equal
        /// </summary>
        /// <param name="input">Instance of SubmissionSummary to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(SubmissionSummary input)
        {
            if (input == null)
                return false;

            // Amounts are compared as decimal values, so 100.50 equals 100.5. All six fields must
            // match for two summaries to count as equal.
            return 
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
                    this.PayslipCount == input.PayslipCount ||
                    (this.PayslipCount != null &&
                    this.PayslipCount.Equals(input.PayslipCount))
                ) && 
                (
                    this.PayslipToDeleteCount == input.PayslipToDeleteCount ||
                    (this.PayslipToDeleteCount != null &&
                    this.PayslipToDeleteCount.Equals(input.PayslipToDeleteCount))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Every property is settable. Changing any of them after the instance is used as a
            // hash key, or while it sits inside a SubmissionStatus that is used as a key, changes
            // this hash.
            unchecked // Overflow is fine, just wrap
            {
                // Null fields are skipped. With all six null the result is 41, and with only
                // TaxOnIncome set it is 2419 plus that decimal's hash.
                int hashCode = 41;
                if (this.TaxOnIncome != null)
                    hashCode = hashCode * 59 + this.TaxOnIncome.GetHashCode();
                if (this.Prsi != null)
                    hashCode = hashCode * 59 + this.Prsi.GetHashCode();
                if (this.Usc != null)
                    hashCode = hashCode * 59 + this.Usc.GetHashCode();
                if (this.Lpt != null)
                    hashCode = hashCode * 59 + this.Lpt.GetHashCode();
                if (this.PayslipCount != null)
                    hashCode = hashCode * 59 + this.PayslipCount.GetHashCode();
                if (this.PayslipToDeleteCount != null)
                    hashCode = hashCode * 59 + this.PayslipToDeleteCount.GetHashCode();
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
            // No rules are applied, so every instance validates, including negative amounts or
            // counts.
            yield break;
        }
    }

}
