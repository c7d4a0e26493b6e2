using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Belvovan.ROS.Model
{
    /// <summary>
    /// AddressLine
    /// </summary>
    [DataContract]
    public class AddressLine :  IEquatable<AddressLine>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddressLine" /> class.
        /// </summary>
        /// <param name="addressLine">addressLine.</param>
        public AddressLine(string addressLine = default)
        {
            // Serialized under the JSON key addressLine, although the property is named
            // _AddressLine.
            _AddressLine = addressLine;
        }
        
        /// <summary>
        /// Gets or Sets AddressLine
        /// </summary>
        [DataMember(Name="addressLine", EmitDefaultValue=false)]
        public string _AddressLine { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class AddressLine {\n");
            // A null line prints as an empty value after the label.
            sb.Append("  _AddressLine: ").Append(_AddressLine).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The key is addressLine from the DataMember name; a null line is left out.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Input that is not an AddressLine, null included, becomes null through 'as' and
            // compares unequal.
            return this.Equals(input as AddressLine);
        }

        /// <summary>
        /// Returns true if AddressLine instances are equal
        /// </summary>
        /// <param name="input">Instance of AddressLine to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AddressLine input)
        {
            if (input == null)
                return false;

            // Null equals null; otherwise the comparison is ordinal and case-sensitive.
            return 
                (
                    this._AddressLine == input._AddressLine ||
                    (this._AddressLine != null &&
                    this._AddressLine.Equals(input._AddressLine))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // With "A" as the line the result is 41*59 + hash("A"), that is 2419 + hash("A");
                // a null line gives 41. String hash codes are not guaranteed stable across
                // runtimes, so this value should not be stored.
                int hashCode = 41;
                if (this._AddressLine != null)
                    hashCode = hashCode * 59 + this._AddressLine.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            // _AddressLine (string) maxLength
            if(this._AddressLine != null && this._AddressLine.Length > 100)
            {
                // Up to 100 characters is accepted; 101 is reported. The member name in the result
                // is _AddressLine, matching the property rather than the JSON key.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for _AddressLine, length must be less than 100.", new [] { "_AddressLine" });
            }

            // _AddressLine (string) minLength
            if(this._AddressLine != null && this._AddressLine.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for _AddressLine, length must be greater than 0.", new [] { "_AddressLine" });
            }

            yield break;
        }

        
    }
}
