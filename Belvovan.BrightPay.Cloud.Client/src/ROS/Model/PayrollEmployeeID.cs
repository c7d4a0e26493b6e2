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
    /// Serialization uses the DataMember names. EmitDefaultValue=false makes Newtonsoft.Json leave
    /// out any null property, so a field that was never set is absent from the JSON rather than
    /// written as null.
    /// </summary>
    [DataContract]
    public class PayrollEmployeeID : IEquatable<PayrollEmployeeID>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PayrollEmployeeID" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected PayrollEmployeeID() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="PayrollEmployeeID" /> class.
        /// </summary>
        /// <param name="employeePpsn">employeePpsn (required).</param>
        /// <param name="employmentID">employmentID (required).</param>
        public PayrollEmployeeID(string employeePpsn = null, string employmentID = null)
        {
            // to ensure "employeePpsn" is required (not null)
            if (employeePpsn == null)
            {
                // Both arguments default to null, so leaving either out throws here, with the PPSN
                // checked first. JSON input goes through the protected JsonConstructor instead, so
                // these checks do not run on deserialization and missing fields come back null.
                throw new InvalidDataException("employeePpsn is a required property for PayrollEmployeeID and cannot be null");
            }
            else
            {
                // The setters are public, so the non-null rule holds only at construction; a
                // caller can set null afterwards.
                this.EmployeePpsn = employeePpsn;
            }
            // to ensure "employmentID" is required (not null)
            if (employmentID == null)
            {
                throw new InvalidDataException("employmentID is a required property for PayrollEmployeeID and cannot be null");
            }
            else
            {
                this.EmploymentID = employmentID;
            }
        }
        
        /// <summary>
        /// Gets or Sets EmployeePpsn
        /// </summary>
        [DataMember(Name="employeePpsn", EmitDefaultValue=false)]
        public string EmployeePpsn { get; set; }

        /// <summary>
        /// Gets or Sets EmploymentID
        /// </summary>
        [DataMember(Name="employmentID", EmitDefaultValue=false)]
        public string EmploymentID { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Appending a null string adds nothing, so a null field shows as its label followed by
            // an empty value.
            var sb = new StringBuilder();
            sb.Append("class PayrollEmployeeID {\n");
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
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The `as` cast yields null for any object that is not a PayrollEmployeeID, so the
            // typed overload returns false for it.
            return this.Equals(input as PayrollEmployeeID);
        }

        /// <summary>
        /// Returns true if PayrollEmployeeID instances are equal
        /// </summary>
        /// <param name="input">Instance of PayrollEmployeeID to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PayrollEmployeeID input)
        {
            if (input == null)
                return false;

            // String == compares by value using ordinal, case-sensitive rules and is true when
            // both are null. "ab" and "AB" are therefore unequal.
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
            // Starts at 41 and folds in each non-null field as hash * 59 + field hash, skipping
            // nulls. With both fields null the result is 41; with only the PPSN set it is 41 * 59
            // + h = 2419 + h. The arithmetic wraps on overflow in the default unchecked context.
            // The fields are mutable, so changing one after the object is used as a dictionary key
            // or set member leaves it in the wrong bucket.
            int hashCode = 41;
            if (this.EmployeePpsn != null)
                hashCode = hashCode * 59 + this.EmployeePpsn.GetHashCode();
            if (this.EmploymentID != null)
                hashCode = hashCode * 59 + this.EmploymentID.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // EmployeePpsn (string) maxLength
            if(this.EmployeePpsn != null && this.EmployeePpsn.Length > 10)
            {
                // A null PPSN skips both length checks. Values of 8 to 10 characters pass; 7 or 11
                // characters each give one result. Each failure is yielded rather than thrown, so
                // one field can report several results in a single pass.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployeePpsn, length must be less than 10.", new [] { "EmployeePpsn" });
            }

            // EmployeePpsn (string) minLength
            if(this.EmployeePpsn != null && this.EmployeePpsn.Length < 8)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployeePpsn, length must be greater than 8.", new [] { "EmployeePpsn" });
            }

            // EmployeePpsn (string) pattern
            Regex regexEmployeePpsn = new Regex(@"[0-9A-Za-z]*", RegexOptions.CultureInvariant);
            if (this.EmployeePpsn != null && false == regexEmployeePpsn.Match(this.EmployeePpsn).Success)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployeePpsn, must match a pattern of " + regexEmployeePpsn, new [] { "EmployeePpsn" });
            }

            // EmploymentID (string) maxLength
            if(this.EmploymentID != null && this.EmploymentID.Length > 20)
            {
                // EmploymentID values of up to 20 characters pass, and a null value skips the
                // length checks.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmploymentID, length must be less than 20.", new [] { "EmploymentID" });
            }

            // EmploymentID (string) minLength
            if(this.EmploymentID != null && this.EmploymentID.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmploymentID, length must be greater than 0.", new [] { "EmploymentID" });
            }

            // EmploymentID (string) pattern
            Regex regexEmploymentID = new Regex(@"^[A-Za-z0-9_\\-]*\z", RegexOptions.CultureInvariant);
            if (this.EmploymentID != null && false == regexEmploymentID.Match(this.EmploymentID).Success)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmploymentID, must match a pattern of " + regexEmploymentID, new [] { "EmploymentID" });
            }

            yield break;
        }
    }

}
