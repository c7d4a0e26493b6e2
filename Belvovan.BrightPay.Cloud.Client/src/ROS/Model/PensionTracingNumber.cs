using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
namespace Belvovan.ROS.Model
{
    /// <summary>
    /// A pension tracing number wrapper. Unlike its sibling models it has no protected JSON
    /// constructor and no required field. A C# member cannot share its enclosing type's name, so
    /// the property carries a leading underscore. The JSON name remains "pensionTracingNumber".
    /// </summary>
    [DataContract]
    public class PensionTracingNumber : IEquatable<PensionTracingNumber>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PensionTracingNumber" /> class.
        /// </summary>
        public PensionTracingNumber(string pensionTracingNumber = default(string))
        {
            // Null is accepted and stored. It is then omitted from the JSON and skipped by
            // validation.
            this._PensionTracingNumber = pensionTracingNumber;
        }
        
        /// <summary>
        /// Gets or Sets _PensionTracingNumber
        /// </summary>
        [DataMember(Name="pensionTracingNumber", EmitDefaultValue=false)]
        public string _PensionTracingNumber { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class PensionTracingNumber {\n");
            sb.Append("  _PensionTracingNumber: ").Append(_PensionTracingNumber).Append("\n");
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
            return this.Equals(input as PensionTracingNumber);
        }

        /// <summary>
        /// Returns true if PensionTracingNumber instances are equal
        /// </summary>
        /// <param name="input">Instance of PensionTracingNumber to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PensionTracingNumber input)
        {
            if (input == null)
                return false;

            // String equality is ordinal and case-sensitive, so "abc" and "ABC" differ.
            return 
                (
                    this._PensionTracingNumber == input._PensionTracingNumber ||
                    (this._PensionTracingNumber != null &&
                    this._PensionTracingNumber.Equals(input._PensionTracingNumber))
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
                if (this._PensionTracingNumber != null)
                    hashCode = hashCode * 59 + this._PensionTracingNumber.GetHashCode();
                // A null number leaves the hash at 41.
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
            // _PensionTracingNumber (string) maxLength
            if(this._PensionTracingNumber != null && this._PensionTracingNumber.Length > 8)
            {
                // The allowed length is 3 to 8 chars inclusive. "ABC" and "ABCDEFGH" pass,
                // "ABCDEFGHI" fails here, and "AB" fails below.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for _PensionTracingNumber, length must be less than 8.", new [] { "_PensionTracingNumber" });
            }

            // _PensionTracingNumber (string) minLength
            if(this._PensionTracingNumber != null && this._PensionTracingNumber.Length < 3)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for _PensionTracingNumber, length must be greater than 3.", new [] { "_PensionTracingNumber" });
            }

            // A null number reaches here with no results, since both checks are null-guarded.
            yield break;
        }
    }
}
