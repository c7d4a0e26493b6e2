using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Belvovan.ROS.Model
{
    /// <summary>
    /// LineItemID
    /// </summary>
    [DataContract]
    public class LineItemID :  IEquatable<LineItemID>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LineItemID" /> class.
        /// </summary>
        /// <param name="lineItem">lineItem.</param>
        public LineItemID(string lineItem = default)
        {
            // Nothing is checked on construction; length and characters are checked only in
            // Validate.
            LineItem = lineItem;
        }
        
        /// <summary>
        /// Gets or Sets LineItem
        /// </summary>
        [DataMember(Name="lineItem", EmitDefaultValue=false)]
        public string LineItem { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class LineItemID {\n");
            // A null LineItem prints as empty text after the label.
            sb.Append("  LineItem: ").Append(LineItem).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The key is lineItem; a null value is left out of the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Input of another type, null included, becomes null through 'as' and compares
            // unequal.
            return this.Equals(input as LineItemID);
        }

        /// <summary>
        /// Returns true if LineItemID instances are equal
        /// </summary>
        /// <param name="input">Instance of LineItemID to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(LineItemID input)
        {
            if (input == null)
                return false;

            // Null equals null; otherwise the comparison is ordinal and case-sensitive, so "ab"
            // and "AB" differ.
            return 
                (
                    this.LineItem == input.LineItem ||
                    (this.LineItem != null &&
                    this.LineItem.Equals(input.LineItem))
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
                // With "X" the result is 41*59 + hash("X"), that is 2419 + hash("X"); null gives
                // 41.
                int hashCode = 41;
                if (this.LineItem != null)
                    hashCode = hashCode * 59 + this.LineItem.GetHashCode();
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
            // LineItem (string) maxLength
            if(this.LineItem != null && this.LineItem.Length > 50)
            {
                // Accepts 0 to 50 characters; 51 is reported. Null skips every check in this
                // method, and the checks run lazily as the caller enumerates.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for LineItem, length must be less than 50.", new [] { "LineItem" });
            }

            // LineItem (string) minLength
            if(this.LineItem != null && this.LineItem.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for LineItem, length must be greater than 0.", new [] { "LineItem" });
            }

            // LineItem (string) pattern
            Regex regexLineItem = new Regex(@"^[A-Za-z0-9_\\-]*\z", RegexOptions.CultureInvariant);
            if (this.LineItem != null && false == regexLineItem.Match(this.LineItem).Success)
            {
                // The Regex is rebuilt per call, and its pattern text reaches the message through
                // Regex.ToString.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for LineItem, must match a pattern of " + regexLineItem, new [] { "LineItem" });
            }

            yield break;
        }
    }
}
