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
    /// RPN an individual&#39;s marginal tax bands/rates which are based on their marital status, and in addition any allowances or reliefs they may have.
    /// </summary>
    [DataContract]
    public class RPNTaxRate :  IEquatable<RPNTaxRate>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RPNTaxRate" /> class.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="taxRatePercent">Tax rate percent.</param>
        /// <param name="yearlyRateCutOff">yearlyRateCutOff.</param>
        [JsonConstructorAttribute]
        protected RPNTaxRate() { }
        /// <summary>
        /// index and taxRatePercent must be supplied; yearlyRateCutOff may stay null. Zero is
        /// accepted for every argument, because only null is refused. Deserialization goes through
        /// the protected constructor and skips these checks.
        /// </summary>
        public RPNTaxRate(int? index = default(int?), decimal? taxRatePercent = default(decimal?), decimal? yearlyRateCutOff = default(decimal?))
        {
            // to ensure "index" is required (not null)
            if (index == null)
            {
                // Index is checked first, so when both required values are null this is the
                // message raised.
                throw new InvalidDataException("index is a required property for RPNTaxRate and cannot be null");
            }
            else
            {
                this.Index = index;
            }
            // to ensure "taxRatePercent" is required (not null)
            if (taxRatePercent == null)
            {
                throw new InvalidDataException("taxRatePercent is a required property for RPNTaxRate and cannot be null");
            }
            else
            {
                this.TaxRatePercent = taxRatePercent;
            }
            // This is stored without a check, so it stays null when not supplied.
            this.YearlyRateCutOff = yearlyRateCutOff;
        }
        
        /// <summary>
        /// Gets or Sets Index
        /// </summary>
        [DataMember(Name="index", EmitDefaultValue=false)]
        public int? Index { get; set; }

        /// <summary>
        /// Gets or Sets TaxRatePercent
        /// </summary>
        [DataMember(Name="taxRatePercent", EmitDefaultValue=false)]
        public decimal? TaxRatePercent { get; set; }

        /// <summary>
        /// Gets or Sets YearlyRateCutOff
        /// </summary>
        [DataMember(Name="yearlyRateCutOff", EmitDefaultValue=false)]
        public decimal? YearlyRateCutOff { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class RPNTaxRate {\n");
            sb.Append("  Index: ").Append(Index).Append("\n");
            sb.Append("  TaxRatePercent: ").Append(TaxRatePercent).Append("\n");
            sb.Append("  YearlyRateCutOff: ").Append(YearlyRateCutOff).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // A null YearlyRateCutOff is omitted. A zero value is still written, because the
            // default for decimal? is null, not 0.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as RPNTaxRate);
        }

        /// <summary>
        /// Returns true if RPNTaxRate instances are equal
        /// </summary>
        /// <param name="input">Instance of RPNTaxRate to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(RPNTaxRate input)
        {
            if (input == null)
                return false;

            // Decimal equality is by value, so a rate of 20.0 equals 20.00. Two null cut-offs
            // count as equal.
            return 
                (
                    this.Index == input.Index ||
                    (this.Index != null &&
                    this.Index.Equals(input.Index))
                ) && 
                (
                    this.TaxRatePercent == input.TaxRatePercent ||
                    (this.TaxRatePercent != null &&
                    this.TaxRatePercent.Equals(input.TaxRatePercent))
                ) && 
                (
                    this.YearlyRateCutOff == input.YearlyRateCutOff ||
                    (this.YearlyRateCutOff != null &&
                    this.YearlyRateCutOff.Equals(input.YearlyRateCutOff))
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
                // With only Index set, the result is 2419 plus the Index hash. The properties are
                // settable, so changing one after use as a key changes the hash.
                int hashCode = 41;
                if (this.Index != null)
                    hashCode = hashCode * 59 + this.Index.GetHashCode();
                if (this.TaxRatePercent != null)
                    hashCode = hashCode * 59 + this.TaxRatePercent.GetHashCode();
                if (this.YearlyRateCutOff != null)
                    hashCode = hashCode * 59 + this.YearlyRateCutOff.GetHashCode();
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
            // TaxRatePercent (decimal) maximum
            if (this.TaxRatePercent > 999999999.99m)
            {
                // A comparison with a null decimal? is false, so a null rate yields nothing from
                // either bound. Index has no range check. The upper bound is inclusive:
                // 999999999.99 passes and 1000000000 yields this result.
                yield return new ValidationResult("Invalid value for TaxRatePercent, must be a value less than or equal to 999999999.99.", new [] { "TaxRatePercent" });
            }

            // TaxRatePercent (decimal) minimum
            if (this.TaxRatePercent < -999999999m)
            {
                // The lower bound has no fractional part. -999999999 passes, but -999999999.01
                // yields this result.
                yield return new ValidationResult("Invalid value for TaxRatePercent, must be a value greater than or equal to -999999999.", new [] { "TaxRatePercent" });
            }

            // YearlyRateCutOff (decimal) maximum
            if (this.YearlyRateCutOff > 999999999.99m)
            {
                // YearlyRateCutOff has the same inclusive bounds as TaxRatePercent. When it is
                // null, it passes both checks.
                yield return new ValidationResult("Invalid value for YearlyRateCutOff, must be a value less than or equal to 999999999.99.", new [] { "YearlyRateCutOff" });
            }

            // YearlyRateCutOff (decimal) minimum
            if (this.YearlyRateCutOff < -999999999m)
            {
                yield return new ValidationResult("Invalid value for YearlyRateCutOff, must be a value greater than or equal to -999999999.", new [] { "YearlyRateCutOff" });
            }

            yield break;
        }
    }

}
