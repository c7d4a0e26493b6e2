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
    /// RPN taxpayer's first and family name.
    /// </summary>
    [DataContract]
    public class RPNName :  IEquatable<RPNName>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RPNName" /> class.
        /// </summary>
        /// <param name="firstName">The forename or first name of a living person.</param>
        /// <param name="familyName">The surname or family name of a living person.</param>
        [JsonConstructorAttribute]
        protected RPNName() { }
        /// <summary>
        /// Deserialization uses the protected parameterless constructor instead of this one, so
        /// these null checks apply only to instances built in code. An empty first or family name
        /// is accepted, because only null is refused.
        /// </summary>
        public RPNName(string firstName = default(string), string familyName = default(string))
        {
            // to ensure "firstName" is required (not null)
            if (firstName == null)
            {
                // firstName is checked first, so when both are null only this message is raised.
                throw new InvalidDataException("firstName is a required property for RPNName and cannot be null");
            }
            else
            {
                this.FirstName = firstName;
            }
            // to ensure "familyName" is required (not null)
            if (familyName == null)
            {
                throw new InvalidDataException("familyName is a required property for RPNName and cannot be null");
            }
            else
            {
                this.FamilyName = familyName;
            }
        }
        
        /// <summary>
        /// The forename or first name of a living person.
        /// </summary>
        /// <value>The forename or first name of a living person.</value>
        [DataMember(Name="firstName", EmitDefaultValue=false)]
        public string FirstName { get; set; }

        /// <summary>
        /// The surname or family name of a living person.
        /// </summary>
        /// <value>The surname or family name of a living person.</value>
        [DataMember(Name="familyName", EmitDefaultValue=false)]
        public string FamilyName { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class RPNName {\n");
            sb.Append("  FirstName: ").Append(FirstName).Append("\n");
            sb.Append("  FamilyName: ").Append(FamilyName).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Output uses the DataMember names "firstName" and "familyName". A null name is left
            // out of the JSON.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as RPNName);
        }

        /// <summary>
        /// Returns true if RPNName instances are equal
        /// </summary>
        /// <param name="input">Instance of RPNName to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(RPNName input)
        {
            if (input == null)
                return false;

            // Ordinal, case-sensitive comparison: "á" and "a" differ, and so do "a" and "A".
            return 
                (
                    this.FirstName == input.FirstName ||
                    (this.FirstName != null &&
                    this.FirstName.Equals(input.FirstName))
                ) && 
                (
                    this.FamilyName == input.FamilyName ||
                    (this.FamilyName != null &&
                    this.FamilyName.Equals(input.FamilyName))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Both names are settable. Changing either one after the instance is used as a hash
            // key changes this value.
            unchecked // Overflow is fine, just wrap
            {
                // With both names null the result is 41. With only FamilyName set, it is 2419 plus
                // that string's hash.
                int hashCode = 41;
                if (this.FirstName != null)
                    hashCode = hashCode * 59 + this.FirstName.GetHashCode();
                if (this.FamilyName != null)
                    hashCode = hashCode * 59 + this.FamilyName.GetHashCode();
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
            // FirstName (string) maxLength
            if (this.FirstName != null && this.FirstName.Length > 100)
            {
                // Up to 100 characters inclusive pass. A 101-character name yields this result.
                yield return new ValidationResult("Invalid value for FirstName, length must be less than 100.", new [] { "FirstName" });
            }

            // FirstName (string) minLength
            if (this.FirstName != null && this.FirstName.Length < 0)
            {
                yield return new ValidationResult("Invalid value for FirstName, length must be greater than 0.", new [] { "FirstName" });
            }

            // FirstName (string) pattern
            Regex regexFirstName = new Regex(@"^[A-Za-z0-9áéíóúÁÉÍÓÚ =_^,~!\/'@:;£€$#%&\""'<>\\.*()\[\]{}+\-?|]*\z", RegexOptions.CultureInvariant);
            if (this.FirstName != null && false == regexFirstName.Match(this.FirstName).Success)
            {
                yield return new ValidationResult("Invalid value for FirstName, must match a pattern of " + regexFirstName, new [] { "FirstName" });
            }

            // FamilyName (string) maxLength
            if (this.FamilyName != null && this.FamilyName.Length > 100)
            {
                // The same limit as FirstName: 100 characters inclusive pass.
                yield return new ValidationResult("Invalid value for FamilyName, length must be less than 100.", new [] { "FamilyName" });
            }

            // FamilyName (string) minLength
            if (this.FamilyName != null && this.FamilyName.Length < 0)
            {
                yield return new ValidationResult("Invalid value for FamilyName, length must be greater than 0.", new [] { "FamilyName" });
            }

            // FamilyName (string) pattern
            Regex regexFamilyName = new Regex(@"^[A-Za-z0-9áéíóúÁÉÍÓÚ =_^,~!\/'@:;£€$#%&\""'<>\\.*()\[\]{}+\-?|]*\z", RegexOptions.CultureInvariant);
            if (this.FamilyName != null && false == regexFamilyName.Match(this.FamilyName).Success)
            {
                yield return new ValidationResult("Invalid value for FamilyName, must match a pattern of " + regexFamilyName, new [] { "FamilyName" });
            }

            yield break;
        }
    }

}
