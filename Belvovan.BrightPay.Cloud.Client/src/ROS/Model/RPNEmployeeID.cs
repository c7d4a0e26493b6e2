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
    /// RPN employee identification.
    /// </summary>
    [DataContract]
    public class RPNEmployeeID :  IEquatable<RPNEmployeeID>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RPNEmployeeID" /> class.
        /// </summary>
        /// <param name="employeePpsn">The Personal Public Service (PPS) number of an employee , required when reporting information relating to Relevant Payments .</param>
        /// <param name="employmentID">The unique identifier associated to a specific employment pattern for an employer, used when reporting information relating to Relevant Payments .</param>
        [JsonConstructorAttribute]
        protected RPNEmployeeID() { }
        /// <summary>
        /// Deserialization uses the protected parameterless constructor instead of this one, so
        /// these null checks apply only to instances built in code. Empty strings are accepted here
        /// because only null is refused.
        /// </summary>
        public RPNEmployeeID(string employeePpsn = default(string), string employmentID = default(string))
        {
            // to ensure "employeePpsn" is required (not null)
            if (employeePpsn == null)
            {
                // employeePpsn is checked before employmentID, so when both are null this is the
                // message raised.
                throw new InvalidDataException("employeePpsn is a required property for RPNEmployeeID and cannot be null");
            }
            else
            {
                this.EmployeePpsn = employeePpsn;
            }
            // to ensure "employmentID" is required (not null)
            if (employmentID == null)
            {
                throw new InvalidDataException("employmentID is a required property for RPNEmployeeID and cannot be null");
            }
            else
            {
                this.EmploymentID = employmentID;
            }
        }
        
        /// <summary>
        /// The Personal Public Service (PPS) number of an employee , required when reporting information relating to Relevant Payments .
        /// </summary>
        /// <value>The Personal Public Service (PPS) number of an employee , required when reporting information relating to Relevant Payments .</value>
        [DataMember(Name="employeePpsn", EmitDefaultValue=false)]
        public string EmployeePpsn { get; set; }

        /// <summary>
        /// The unique identifier associated to a specific employment pattern for an employer, used when reporting information relating to Relevant Payments .
        /// </summary>
        /// <value>The unique identifier associated to a specific employment pattern for an employer, used when reporting information relating to Relevant Payments .</value>
        [DataMember(Name="employmentID", EmitDefaultValue=false)]
        public string EmploymentID { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class RPNEmployeeID {\n");
            sb.Append("  EmployeePpsn: ").Append(EmployeePpsn).Append("\n");
            sb.Append("  EmploymentID: ").Append(EmploymentID).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft honours the DataContract and DataMember attributes, so the output uses
            // the names "employeePpsn" and "employmentID". A null property is left out rather than
            // written as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as RPNEmployeeID);
        }

        /// <summary>
        /// Returns true if RPNEmployeeID instances are equal
        /// </summary>
        /// <param name="input">Instance of RPNEmployeeID to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(RPNEmployeeID input)
        {
            if (input == null)
                return false;

            // The == test covers the case where both are null. String.Equals is ordinal and
            // case-sensitive, so "AB12" and "ab12" are not equal.
            return 
                (
                    this.EmployeePpsn == input.EmployeePpsn ||
                    (this.EmployeePpsn != null &&
                    this.EmployeePpsn.Equals(input.EmployeePpsn))
                ) && 
                (
                    this.EmploymentID == input.EmploymentID ||
                    (this.EmploymentID != null &&
                    this.EmploymentID.Equals(input.EmploymentID))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Both properties are settable. Changing either one after the instance is used as a
            // dictionary or set key changes this hash.
            unchecked // Overflow is fine, just wrap
            {
                // With both properties null the result is the seed, 41. A null property is skipped
                // rather than mixed in, so an instance with only EmploymentID set hashes to 2419
                // plus that string's hash (41 * 59 = 2419).
                int hashCode = 41;
                if (this.EmployeePpsn != null)
                    hashCode = hashCode * 59 + this.EmployeePpsn.GetHashCode();
                if (this.EmploymentID != null)
                    hashCode = hashCode * 59 + this.EmploymentID.GetHashCode();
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
            // EmployeePpsn (string) maxLength
            if (this.EmployeePpsn != null && this.EmployeePpsn.Length > 10)
            {
                // Results are produced lazily, and each check runs on its own, so one property can
                // yield more than one result. Lengths 8 to 10 inclusive pass this check and the
                // next one. A 9-character value yields nothing here, while a 7- or 11-character
                // value yields one result.
                yield return new ValidationResult("Invalid value for EmployeePpsn, length must be less than 10.", new [] { "EmployeePpsn" });
            }

            // EmployeePpsn (string) minLength
            if (this.EmployeePpsn != null && this.EmployeePpsn.Length < 8)
            {
                yield return new ValidationResult("Invalid value for EmployeePpsn, length must be greater than 8.", new [] { "EmployeePpsn" });
            }

            // EmployeePpsn (string) pattern
            Regex regexEmployeePpsn = new Regex(@"[0-9A-Za-z]*", RegexOptions.CultureInvariant);
            if (this.EmployeePpsn != null && false == regexEmployeePpsn.Match(this.EmployeePpsn).Success)
            {
                yield return new ValidationResult("Invalid value for EmployeePpsn, must match a pattern of " + regexEmployeePpsn, new [] { "EmployeePpsn" });
            }

            // EmploymentID (string) maxLength
            if (this.EmploymentID != null && this.EmploymentID.Length > 20)
            {
                // Up to 20 characters inclusive pass. A 21-character value yields this result.
                yield return new ValidationResult("Invalid value for EmploymentID, length must be less than 20.", new [] { "EmploymentID" });
            }

            // EmploymentID (string) minLength
            if (this.EmploymentID != null && this.EmploymentID.Length < 0)
            {
                yield return new ValidationResult("Invalid value for EmploymentID, length must be greater than 0.", new [] { "EmploymentID" });
            }

            // EmploymentID (string) pattern
            Regex regexEmploymentID = new Regex(@"^[A-Za-z0-9_\\-]*\z", RegexOptions.CultureInvariant);
            if (this.EmploymentID != null && false == regexEmploymentID.Match(this.EmploymentID).Success)
            {
                yield return new ValidationResult("Invalid value for EmploymentID, must match a pattern of " + regexEmploymentID, new [] { "EmploymentID" });
            }

            yield break;
        }
    }

}
