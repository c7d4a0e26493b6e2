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
    /// Serialization uses the DataMember names. EmitDefaultValue=false makes Newtonsoft.Json omit a
    /// null name from the JSON instead of writing null.
    /// </summary>
    [DataContract]
    public class PayrollName : IEquatable<PayrollName>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PayrollName" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected PayrollName() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="PayrollName" /> class.
        /// </summary>
        /// <param name="firstName">firstName (required).</param>
        /// <param name="familyName">familyName (required).</param>
        public PayrollName(string firstName = null, string familyName = null)
        {
            // to ensure "firstName" is required (not null)
            if (firstName == null)
            {
                // Both names default to null, so omitting either throws here, with the first name
                // checked before the family name. Deserialization uses the protected
                // JsonConstructor and bypasses these checks.
                throw new InvalidDataException("firstName is a required property for PayrollName and cannot be null");
            }
            else
            {
                // The property setters are public, so a name can still be set to null after
                // construction.
                this.FirstName = firstName;
            }
            // to ensure "familyName" is required (not null)
            if (familyName == null)
            {
                throw new InvalidDataException("familyName is a required property for PayrollName and cannot be null");
            }
            else
            {
                this.FamilyName = familyName;
            }
        }
        
        /// <summary>
        /// Gets or Sets FirstName
        /// </summary>
        [DataMember(Name="firstName", EmitDefaultValue=false)]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or Sets FamilyName
        /// </summary>
        [DataMember(Name="familyName", EmitDefaultValue=false)]
        public string FamilyName { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // A null name appends nothing, leaving only its label on that line.
            var sb = new StringBuilder();
            sb.Append("class PayrollName {\n");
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
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Anything that is not a PayrollName becomes null through `as`, so the comparison
            // returns false.
            return this.Equals(input as PayrollName);
        }

        /// <summary>
        /// Returns true if PayrollName instances are equal
        /// </summary>
        /// <param name="input">Instance of PayrollName to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PayrollName input)
        {
            if (input == null)
                return false;

            // Names compare ordinally and case-sensitively. "Seán" and "SEÁN" are unequal, and so
            // are a precomposed "á" and an "a" followed by a combining accent. Two null names
            // count as equal.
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
            // Each non-null name is folded in as hash * 59 + name hash, starting from 41, so two
            // null names hash to 41. Overflow wraps in the default unchecked context. Changing a
            // name after the object is stored in a hashed collection makes it unfindable there.
            int hashCode = 41;
            if (this.FirstName != null)
                hashCode = hashCode * 59 + this.FirstName.GetHashCode();
            if (this.FamilyName != null)
                hashCode = hashCode * 59 + this.FamilyName.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // FirstName (string) maxLength
            if(this.FirstName != null && this.FirstName.Length > 100)
            {
                // Names of up to 100 characters pass, and a null name skips the length checks.
                // Results are yielded one by one, so both names can report problems in the same
                // pass.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for FirstName, length must be less than 100.", new [] { "FirstName" });
            }

            // FirstName (string) minLength
            if(this.FirstName != null && this.FirstName.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for FirstName, length must be greater than 0.", new [] { "FirstName" });
            }

            // FirstName (string) pattern
            Regex regexFirstName = new Regex(@"^[A-Za-z0-9áéíóúÁÉÍÓÚ =_^,~!\/'@:;£€$#%&\""'<>\\.*()\[\]{}+\-?|]*\z", RegexOptions.CultureInvariant);
            if (this.FirstName != null && false == regexFirstName.Match(this.FirstName).Success)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for FirstName, must match a pattern of " + regexFirstName, new [] { "FirstName" });
            }

            // FamilyName (string) maxLength
            if(this.FamilyName != null && this.FamilyName.Length > 100)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for FamilyName, length must be less than 100.", new [] { "FamilyName" });
            }

            // FamilyName (string) minLength
            if(this.FamilyName != null && this.FamilyName.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for FamilyName, length must be greater than 0.", new [] { "FamilyName" });
            }

            // FamilyName (string) pattern
            Regex regexFamilyName = new Regex(@"^[A-Za-z0-9áéíóúÁÉÍÓÚ =_^,~!\/'@:;£€$#%&\""'<>\\.*()\[\]{}+\-?|]*\z", RegexOptions.CultureInvariant);
            if (this.FamilyName != null && false == regexFamilyName.Match(this.FamilyName).Success)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for FamilyName, must match a pattern of " + regexFamilyName, new [] { "FamilyName" });
            }

            yield break;
        }
    }

}
