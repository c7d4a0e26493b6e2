using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
namespace Belvovan.ROS.Model
{
    /// <summary>
    /// A social insurance class with an optional count of insurable weeks. PrsiClass must be
    /// non-null when constructed.
    /// </summary>
    [DataContract]
    public class PRSIClassDetail : IEquatable<PRSIClassDetail>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PRSIClassDetail" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected PRSIClassDetail()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PRSIClassDetail" /> class.
        /// </summary>
        public PRSIClassDetail(string prsiClass = default(string), int? insurableWeeks = default(int?))
        {
            // to ensure "prsiClass" is required (not null)
            if (prsiClass == null)
            {
                // This throws before InsurableWeeks is assigned, so a bad class rejects the whole
                // call.
                throw new InvalidDataException("prsiClass is a required property for PRSIClassDetail and cannot be null");
            }
            else
            {
                this.PrsiClass = prsiClass;
            }

            // Null weeks is allowed and omitted from the JSON. Zero weeks is still written,
            // because the default of int? is null.
            this.InsurableWeeks = insurableWeeks;
        }
        
        /// <summary>
        /// Gets or Sets PrsiClass
        /// </summary>
        [DataMember(Name="prsiClass", EmitDefaultValue=false)]
        public string PrsiClass { get; set; }

        /// <summary>
        /// Gets or Sets InsurableWeeks
        /// </summary>
        [DataMember(Name="insurableWeeks", EmitDefaultValue=false)]
        public int? InsurableWeeks { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class PRSIClassDetail {\n");
            sb.Append("  PrsiClass: ").Append(PrsiClass).Append("\n");
            sb.Append("  InsurableWeeks: ").Append(InsurableWeeks).Append("\n");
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
            return this.Equals(input as PRSIClassDetail);
        }

        /// <summary>
        /// Returns true if PRSIClassDetail instances are equal
        /// </summary>
        /// <param name="input">Instance of PRSIClassDetail to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PRSIClassDetail input)
        {
            if (input == null)
                return false;

            // Class codes compare case-sensitively, so "A1" and "a1" are unequal.
            return 
                (
                    this.PrsiClass == input.PrsiClass ||
                    (this.PrsiClass != null &&
                    this.PrsiClass.Equals(input.PrsiClass))
                ) && 
                (
                    this.InsurableWeeks == input.InsurableWeeks ||
                    (this.InsurableWeeks != null &&
                    this.InsurableWeeks.Equals(input.InsurableWeeks))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // A null InsurableWeeks contributes nothing, so the hash then depends on PrsiClass
            // alone.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                if (this.PrsiClass != null)
                    hashCode = hashCode * 59 + this.PrsiClass.GetHashCode();
                if (this.InsurableWeeks != null)
                    hashCode = hashCode * 59 + this.InsurableWeeks.GetHashCode();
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
            // PrsiClass (string) pattern
            Regex regexPrsiClass = new Regex(@"[A-Za-z][0-9A-Za-z ]?", RegexOptions.CultureInvariant);
            if (this.PrsiClass != null && false == regexPrsiClass.Match(this.PrsiClass).Success)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PrsiClass, must match a pattern of " + regexPrsiClass, new [] { "PrsiClass" });
            }

            // Enumeration ends here; results appear only when the caller iterates.
            yield break;
        }
    }

}
