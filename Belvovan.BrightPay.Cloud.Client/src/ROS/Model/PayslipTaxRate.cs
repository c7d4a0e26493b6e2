using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
namespace Belvovan.ROS.Model
{
    /// <summary>
    /// One tax-rate cut-off on a payslip. Index and RateCutOff must both be non-null when
    /// constructed.
    /// </summary>
    [DataContract]
    public class PayslipTaxRate : IEquatable<PayslipTaxRate>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PayslipTaxRate" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected PayslipTaxRate()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PayslipTaxRate" /> class.
        /// </summary>
        public PayslipTaxRate(int? index = default(int?), decimal? rateCutOff = default(decimal?))
        {
            // to ensure "index" is required (not null)
            if (index == null)
            {
                // The check runs before anything is assigned, so no half-built instance is
                // returned.
                throw new InvalidDataException("index is a required property for PayslipTaxRate and cannot be null");
            }
            else
            {
                this.Index = index;
            }

            // to ensure "rateCutOff" is required (not null)
            if (rateCutOff == null)
            {
                throw new InvalidDataException("rateCutOff is a required property for PayslipTaxRate and cannot be null");
            }
            else
            {
                this.RateCutOff = rateCutOff;
            }
        }
        
        /// <summary>
        /// Gets or Sets Index
        /// </summary>
        [DataMember(Name="index", EmitDefaultValue=false)]
        public int? Index { get; set; }

        /// <summary>
        /// Gets or Sets RateCutOff
        /// </summary>
        [DataMember(Name="rateCutOff", EmitDefaultValue=false)]
        public decimal? RateCutOff { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class PayslipTaxRate {\n");
            sb.Append("  Index: ").Append(Index).Append("\n");
            sb.Append("  RateCutOff: ").Append(RateCutOff).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as PayslipTaxRate);
        }

        /// <summary>
        /// Returns true if PayslipTaxRate instances are equal
        /// </summary>
        /// <param name="input">Instance of PayslipTaxRate to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PayslipTaxRate input)
        {
            if (input == null)
                return false;

            return 
                (
                    this.Index == input.Index ||
                    (this.Index != null &&
                    this.Index.Equals(input.Index))
                ) && 
                (
                    this.RateCutOff == input.RateCutOff ||
                    (this.RateCutOff != null &&
                    this.RateCutOff.Equals(input.RateCutOff))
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
                int hashCode = 41;
                // Index 0 still hashes and serializes, since only null is skipped or omitted for
                // int?.
                if (this.Index != null)
                    hashCode = hashCode * 59 + this.Index.GetHashCode();
                if (this.RateCutOff != null)
                    hashCode = hashCode * 59 + this.RateCutOff.GetHashCode();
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
            // RateCutOff (decimal?) maximum
            if(this.RateCutOff > (decimal?)999999999.99M)
            {
                // Comparisons with a null decimal? are false, so a null RateCutOff yields no
                // result from either bound. 999999999.99 passes and 1000000000 fails.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for RateCutOff, must be a value less than or equal to 999999999.99.", new [] { "RateCutOff" });
            }

            // RateCutOff (decimal?) minimum
            if(this.RateCutOff < (decimal?)-999999999M)
            {
                // The lower bound is -999999999 with no fractional part, so it is not the mirror
                // of the upper bound. -999999999 passes and -1000000000 fails.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for RateCutOff, must be a value greater than or equal to -999999999.", new [] { "RateCutOff" });
            }

            yield break;
        }
    }

}
