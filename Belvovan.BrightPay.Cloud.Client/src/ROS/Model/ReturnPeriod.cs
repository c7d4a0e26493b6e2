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
    /// A return period given by its start and end dates. Both must be non-null when constructed.
    /// </summary>
    [DataContract]
    public class ReturnPeriod : IEquatable<ReturnPeriod>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReturnPeriod" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected ReturnPeriod()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReturnPeriod" /> class.
        /// </summary>
        public ReturnPeriod(DateTime? periodStartDate = default(DateTime?), DateTime? periodEndDate = default(DateTime?))
        {
            // to ensure "periodStartDate" is required (not null)
            if (periodStartDate == null)
            {
                // The start is checked first, so when both dates are missing only periodStartDate
                // is reported.
                throw new InvalidDataException("periodStartDate is a required property for ReturnPeriod and cannot be null");
            }
            else
            {
                this.PeriodStartDate = periodStartDate;
            }

            // to ensure "periodEndDate" is required (not null)
            if (periodEndDate == null)
            {
                throw new InvalidDataException("periodEndDate is a required property for ReturnPeriod and cannot be null");
            }
            else
            {
                this.PeriodEndDate = periodEndDate;
            }
        }
        
        /// <summary>
        /// Gets or Sets PeriodStartDate
        /// </summary>
        [DataMember(Name="periodStartDate", EmitDefaultValue=false)]
        [JsonConverter(typeof(Belvovan.ROS.Client.SwaggerDateConverter))]
        public DateTime? PeriodStartDate { get; set; }

        /// <summary>
        /// Gets or Sets PeriodEndDate
        /// </summary>
        [DataMember(Name="periodEndDate", EmitDefaultValue=false)]
        [JsonConverter(typeof(Belvovan.ROS.Client.SwaggerDateConverter))]
        public DateTime? PeriodEndDate { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ReturnPeriod {\n");
            // DateTime values print in the current culture's format, so this text varies between
            // machines.
            sb.Append("  PeriodStartDate: ").Append(PeriodStartDate).Append("\n");
            sb.Append("  PeriodEndDate: ").Append(PeriodEndDate).Append("\n");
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
            return this.Equals(input as ReturnPeriod);
        }

        /// <summary>
        /// Returns true if ReturnPeriod instances are equal
        /// </summary>
        /// <param name="input">Instance of ReturnPeriod to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ReturnPeriod input)
        {
            if (input == null)
                return false;

            // DateTime equality compares ticks and ignores Kind. A UTC and a local value with the
            // same ticks are equal here.
            return 
                (
                    this.PeriodStartDate == input.PeriodStartDate ||
                    (this.PeriodStartDate != null &&
                    this.PeriodStartDate.Equals(input.PeriodStartDate))
                ) && 
                (
                    this.PeriodEndDate == input.PeriodEndDate ||
                    (this.PeriodEndDate != null &&
                    this.PeriodEndDate.Equals(input.PeriodEndDate))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The hash follows the same tick-based DateTime hashing, so it agrees with Equals
            // regardless of Kind.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                if (this.PeriodStartDate != null)
                    hashCode = hashCode * 59 + this.PeriodStartDate.GetHashCode();
                if (this.PeriodEndDate != null)
                    hashCode = hashCode * 59 + this.PeriodEndDate.GetHashCode();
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
            // No rule is declared between the two dates, so any pair, including equal dates,
            // yields no results.
            yield break;
        }
    }

}
