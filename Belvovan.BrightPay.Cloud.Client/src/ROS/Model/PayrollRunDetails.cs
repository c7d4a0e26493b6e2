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

namespace Belvovan.ROS.Model
{
    /// <summary>
    /// Each DataMember is written under its own name, and a null property is left out. Because the
    /// default of a nullable is null, a MultiPeriod of false and a zero amount are still written.
    /// </summary>
    [DataContract]
    public class PayrollRunDetails : IEquatable<PayrollRunDetails>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PayrollRunDetails" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected PayrollRunDetails() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="PayrollRunDetails" /> class.
        /// </summary>
        /// <param name="payrollRunReference">payrollRunReference (required).</param>
        /// <param name="runDate">runDate (required).</param>
        /// <param name="multiPeriod">multiPeriod (required) (default to false).</param>
        /// <param name="taxOnIncome">taxOnIncome (required).</param>
        /// <param name="prsi">prsi (required).</param>
        /// <param name="usc">usc (required).</param>
        /// <param name="lpt">lpt (required).</param>
        public PayrollRunDetails(string payrollRunReference = null, DateTime? runDate = null, Boolean? multiPeriod = false, decimal? taxOnIncome = null, decimal? prsi = null, decimal? usc = null, decimal? lpt = null)
        {
            // to ensure "payrollRunReference" is required (not null)
            if (payrollRunReference == null)
            {
                // The arguments are checked in parameter order and the first null throws, so a
                // call missing several values reports only the earliest one.
                throw new InvalidDataException("payrollRunReference is a required property for PayrollRunDetails and cannot be null");
            }
            else
            {
                this.PayrollRunReference = payrollRunReference;
            }
            // to ensure "runDate" is required (not null)
            if (runDate == null)
            {
                throw new InvalidDataException("runDate is a required property for PayrollRunDetails and cannot be null");
            }
            else
            {
                // The date is stored exactly as given, including any time of day; its JSON form
                // comes from the converter on the property.
                this.RunDate = runDate;
            }
            // to ensure "multiPeriod" is required (not null)
            if (multiPeriod == null)
            {
                // multiPeriod defaults to false, so leaving it out is accepted; only an explicit
                // null throws.
                throw new InvalidDataException("multiPeriod is a required property for PayrollRunDetails and cannot be null");
            }
            else
            {
                this.MultiPeriod = multiPeriod;
            }
            // to ensure "taxOnIncome" is required (not null)
            if (taxOnIncome == null)
            {
                throw new InvalidDataException("taxOnIncome is a required property for PayrollRunDetails and cannot be null");
            }
            else
            {
                // Zero is an accepted amount; only null is rejected here, and the same holds for
                // the three amounts that follow.
                this.TaxOnIncome = taxOnIncome;
            }
            // to ensure "prsi" is required (not null)
            if (prsi == null)
            {
                throw new InvalidDataException("prsi is a required property for PayrollRunDetails and cannot be null");
            }
            else
            {
                this.Prsi = prsi;
            }
            // to ensure "usc" is required (not null)
            if (usc == null)
            {
                throw new InvalidDataException("usc is a required property for PayrollRunDetails and cannot be null");
            }
            else
            {
                this.Usc = usc;
            }
            // to ensure "lpt" is required (not null)
            if (lpt == null)
            {
                throw new InvalidDataException("lpt is a required property for PayrollRunDetails and cannot be null");
            }
            else
            {
                this.Lpt = lpt;
            }
        }
        
        /// <summary>
        /// Gets or Sets PayrollRunReference
        /// </summary>
        [DataMember(Name="payrollRunReference", EmitDefaultValue=false)]
        public string PayrollRunReference { get; set; }

        /// <summary>
        /// Gets or Sets RunDate
        /// </summary>
        [DataMember(Name="runDate", EmitDefaultValue=false)]
        [JsonConverter(typeof(Belvovan.ROS.Client.SwaggerDateConverter))]
        public DateTime? RunDate { get; set; }

        /// <summary>
        /// Gets or Sets MultiPeriod
        /// </summary>
        [DataMember(Name="multiPeriod", EmitDefaultValue=false)]
        public Boolean? MultiPeriod { get; set; }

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
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Dates and decimals go through their own ToString, so this text follows the current
            // culture. 1234.5 can appear as "1234,5" under a culture with a comma decimal
            // separator, while null values print as nothing.
            var sb = new StringBuilder();
            sb.Append("class PayrollRunDetails {\n");
            sb.Append("  PayrollRunReference: ").Append(PayrollRunReference).Append("\n");
            sb.Append("  RunDate: ").Append(RunDate).Append("\n");
            sb.Append("  MultiPeriod: ").Append(MultiPeriod).Append("\n");
            sb.Append("  TaxOnIncome: ").Append(TaxOnIncome).Append("\n");
            sb.Append("  Prsi: ").Append(Prsi).Append("\n");
            sb.Append("  Usc: ").Append(Usc).Append("\n");
            sb.Append("  Lpt: ").Append(Lpt).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as PayrollRunDetails);
        }

        /// <summary>
        /// Returns true if PayrollRunDetails instances are equal
        /// </summary>
        /// <param name="input">Instance of PayrollRunDetails to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PayrollRunDetails input)
        {
            if (input == null)
                return false;

            // Nullable == is lifted: it is true when both sides are null or both hold equal
            // values. 1.0m and 1.00m are therefore equal even though they print differently.
            return 
                (
                    this.PayrollRunReference == input.PayrollRunReference ||
                    (this.PayrollRunReference != null &&
                    this.PayrollRunReference.Equals(input.PayrollRunReference))
                ) && 
                (
                    this.RunDate == input.RunDate ||
                    (this.RunDate != null &&
                    this.RunDate.Equals(input.RunDate))
                ) && 
                (
                    this.MultiPeriod == input.MultiPeriod ||
                    (this.MultiPeriod != null &&
                    this.MultiPeriod.Equals(input.MultiPeriod))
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
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The seven fields fold in order as hash * 59 + field hash from a seed of 41, skipping
            // nulls and wrapping on overflow in the default unchecked context. Equal decimals such
            // as 1.0m and 1.00m give the same hash, which keeps this consistent with Equals for
            // the amounts.
            int hashCode = 41;
            if (this.PayrollRunReference != null)
                hashCode = hashCode * 59 + this.PayrollRunReference.GetHashCode();
            if (this.RunDate != null)
                hashCode = hashCode * 59 + this.RunDate.GetHashCode();
            if (this.MultiPeriod != null)
                hashCode = hashCode * 59 + this.MultiPeriod.GetHashCode();
            if (this.TaxOnIncome != null)
                hashCode = hashCode * 59 + this.TaxOnIncome.GetHashCode();
            if (this.Prsi != null)
                hashCode = hashCode * 59 + this.Prsi.GetHashCode();
            if (this.Usc != null)
                hashCode = hashCode * 59 + this.Usc.GetHashCode();
            if (this.Lpt != null)
                hashCode = hashCode * 59 + this.Lpt.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // PayrollRunReference (string) maxLength
            if(this.PayrollRunReference != null && this.PayrollRunReference.Length > 50)
            {
                // References of up to 50 characters pass, and a null reference skips the length
                // checks. The date, flag and amounts have no rules in this method.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PayrollRunReference, length must be less than 50.", new [] { "PayrollRunReference" });
            }

            // PayrollRunReference (string) minLength
            if(this.PayrollRunReference != null && this.PayrollRunReference.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PayrollRunReference, length must be greater than 0.", new [] { "PayrollRunReference" });
            }

            // PayrollRunReference (string) pattern
            Regex regexPayrollRunReference = new Regex(@"^[A-Za-z0-9_\\-]*$", RegexOptions.CultureInvariant);
            if (this.PayrollRunReference != null && false == regexPayrollRunReference.Match(this.PayrollRunReference).Success)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PayrollRunReference, must match a pattern of " + regexPayrollRunReference, new [] { "PayrollRunReference" });
            }

            yield break;
        }
    }

}
