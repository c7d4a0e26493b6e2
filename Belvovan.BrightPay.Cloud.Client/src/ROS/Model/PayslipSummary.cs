/*
 * Holds one payslip's summary line for JSON exchange: a line item ID, an optional employee and
 * employer reference, and four required decimal amounts. The public constructor throws if any
 * required value is null, while Json.NET builds instances through the protected parameterless
 * constructor marked with JsonConstructorAttribute, which runs no checks. Equality and hashing use
 * every property with null-aware rules, so equal objects hash alike. Validate, reached through
 * IValidatableObject, checks only the two string properties and yields one result for each failed
 * check.
 */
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
    /// The DataContract and DataMember attributes set the JSON names of the properties, so renaming
    /// a C# property does not change the wire format unless its DataMember name changes too.
    /// </summary>
    [DataContract]
    public class PayslipSummary : IEquatable<PayslipSummary>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PayslipSummary" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected PayslipSummary()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PayslipSummary" /> class.
        /// </summary>
        public PayslipSummary(string lineItemID = default(string), PayrollEmployeeID employeeID = default(PayrollEmployeeID), string employerReference = default(string), decimal? taxOnIncome = default(decimal?), decimal? prsi = default(decimal?), decimal? usc = default(decimal?), decimal? lpt = default(decimal?))
        {
            // to ensure "lineItemID" is required (not null)
            if (lineItemID == null)
            {
                // Required values are checked in parameter order and the first null throws at
                // once, so a call with both lineItemID and lpt null reports only lineItemID.
                throw new InvalidDataException("lineItemID is a required property for PayslipSummary and cannot be null");
            }
            else
            {
                this.LineItemID = lineItemID;
            }

            // to ensure "taxOnIncome" is required (not null)
            if (taxOnIncome == null)
            {
                // Zero is a valid amount here; only a missing value (null) is rejected.
                throw new InvalidDataException("taxOnIncome is a required property for PayslipSummary and cannot be null");
            }
            else
            {
                this.TaxOnIncome = taxOnIncome;
            }

            // to ensure "prsi" is required (not null)
            if (prsi == null)
            {
                throw new InvalidDataException("prsi is a required property for PayslipSummary and cannot be null");
            }
            else
            {
                this.Prsi = prsi;
            }

            // to ensure "usc" is required (not null)
            if (usc == null)
            {
                throw new InvalidDataException("usc is a required property for PayslipSummary and cannot be null");
            }
            else
            {
                this.Usc = usc;
            }

            // to ensure "lpt" is required (not null)
            if (lpt == null)
            {
                throw new InvalidDataException("lpt is a required property for PayslipSummary and cannot be null");
            }
            else
            {
                this.Lpt = lpt;
            }

            // EmployeeID and EmployerReference are optional and are assigned without checks, so
            // they may stay null after construction.
            this.EmployeeID = employeeID;
            this.EmployerReference = employerReference;
        }
        
        /// <summary>
        /// Gets or Sets LineItemID
        /// </summary>
        [DataMember(Name="lineItemID", EmitDefaultValue=false)]
        public string LineItemID { get; set; }

        /// <summary>
        /// Gets or Sets EmployeeID
        /// </summary>
        [DataMember(Name="employeeID", EmitDefaultValue=false)]
        public PayrollEmployeeID EmployeeID { get; set; }

        /// <summary>
        /// Gets or Sets EmployerReference
        /// </summary>
        [DataMember(Name="employerReference", EmitDefaultValue=false)]
        public string EmployerReference { get; set; }

        /// <summary>
        /// Gets or Sets TaxOnIncome
        /// </summary>
        [DataMember(Name="taxOnIncome", EmitDefaultValue=false)]
        public decimal? TaxOnIncome { get; set; }

        /// <summary>
        /// Gets or Sets Prsi
        /// </summary>
        [DataMember(Name="prsi", EmitDefaultValue=false)]
        public decimal? Prsi { get; set; }

        /// <summary>
        /// Gets or Sets Usc
        /// </summary>
        [DataMember(Name="usc", EmitDefaultValue=false)]
        public decimal? Usc { get; set; }

        /// <summary>
        /// Gets or Sets Lpt
        /// </summary>
        [DataMember(Name="lpt", EmitDefaultValue=false)]
        public decimal? Lpt { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // A null property is appended as an empty value, so a missing EmployeeID prints as "
            // EmployeeID: " followed by a newline.
            var sb = new StringBuilder();
            sb.Append("class PayslipSummary {\n");
            sb.Append("  LineItemID: ").Append(LineItemID).Append("\n");
            // EmployeeID is printed through its own ToString.
            sb.Append("  EmployeeID: ").Append(EmployeeID).Append("\n");
            sb.Append("  EmployerReference: ").Append(EmployerReference).Append("\n");
            sb.Append("  TaxOnIncome: ").Append(TaxOnIncome).Append("\n");
            sb.Append("  Prsi: ").Append(Prsi).Append("\n");
            sb.Append("  Usc: ").Append(Usc).Append("\n");
            sb.Append("  Lpt: ").Append(Lpt).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Indented formatting gives multi-line, readable JSON; the property names are the
            // DataMember names declared above.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A non-PayslipSummary argument becomes null through "as", so the typed overload
            // returns false for it.
            return this.Equals(input as PayslipSummary);
        }

        /// <summary>
        /// Returns true if PayslipSummary instances are equal
        /// </summary>
        /// <param name="input">Instance of PayslipSummary to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PayslipSummary input)
        {
            // A null argument is never equal, even when every property of this instance is null.
            if (input == null)
                return false;

            // Each property is equal when both sides are null or when Equals on this side's value
            // is true. EmployeeID is compared through PayrollEmployeeID's own Equals, and strings
            // are compared ordinally and case-sensitively. All seven properties must match.
            return 
                (
                    this.LineItemID == input.LineItemID ||
                    (this.LineItemID != null &&
                    this.LineItemID.Equals(input.LineItemID))
                ) && 
                (
                    this.EmployeeID == input.EmployeeID ||
                    (this.EmployeeID != null &&
                    this.EmployeeID.Equals(input.EmployeeID))
                ) && 
                (
                    this.EmployerReference == input.EmployerReference ||
                    (this.EmployerReference != null &&
                    this.EmployerReference.Equals(input.EmployerReference))
                ) && 
                (
                    this.TaxOnIncome == input.TaxOnIncome ||
                    (this.TaxOnIncome != null &&
                    this.TaxOnIncome.Equals(input.TaxOnIncome))
                ) && 
                (
                    this.Prsi == input.Prsi ||
                    (this.Prsi != null &&
                    this.Prsi.Equals(input.Prsi))
                ) && 
                (
                    this.Usc == input.Usc ||
                    (this.Usc != null &&
                    this.Usc.Equals(input.Usc))
                ) && 
                (
                    this.Lpt == input.Lpt ||
                    (this.Lpt != null &&
                    this.Lpt.Equals(input.Lpt))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Overflow wraps instead of throwing, so long strings or large decimals cannot make
            // hashing fail.
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41, then each non-null property multiplies the running value by 59 and
                // adds that property's hash. If only LineItemID is set, with hash h, the result is
                // 41 * 59 + h = 2419 + h.
                int hashCode = 41;
                // A null property is skipped rather than hashed, which keeps the result consistent
                // with Equals, where two nulls count as equal.
                if (this.LineItemID != null)
                    hashCode = hashCode * 59 + this.LineItemID.GetHashCode();
                if (this.EmployeeID != null)
                    hashCode = hashCode * 59 + this.EmployeeID.GetHashCode();
                if (this.EmployerReference != null)
                    hashCode = hashCode * 59 + this.EmployerReference.GetHashCode();
                // Nullable decimals hash through their values, so 1.0M and 1.00M hash alike and
                // also compare equal in Equals.
                if (this.TaxOnIncome != null)
                    hashCode = hashCode * 59 + this.TaxOnIncome.GetHashCode();
                if (this.Prsi != null)
                    hashCode = hashCode * 59 + this.Prsi.GetHashCode();
                if (this.Usc != null)
                    hashCode = hashCode * 59 + this.Usc.GetHashCode();
                if (this.Lpt != null)
                    hashCode = hashCode * 59 + this.Lpt.GetHashCode();
                // The order of the steps matters: swapping two properties changes the result, so
                // Equals and this method must change together when a property is added.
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
            // LineItemID (string) maxLength
            if(this.LineItemID != null && this.LineItemID.Length > 50)
            {
                // Results are yielded lazily, so checks run only as the caller enumerates. Every
                // check is skipped when the property is null.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for LineItemID, length must be less than 50.", new [] { "LineItemID" });
            }

            // LineItemID (string) minLength
            if(this.LineItemID != null && this.LineItemID.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for LineItemID, length must be greater than 0.", new [] { "LineItemID" });
            }

            // LineItemID (string) pattern
            Regex regexLineItemID = new Regex(@"^[A-Za-z0-9_\\-]*\z", RegexOptions.CultureInvariant);
            // The ^ and \z anchors require the whole value to match. The allowed characters are
            // ASCII letters, digits, underscore, backslash and hyphen, and an empty string passes.
            if (this.LineItemID != null && false == regexLineItemID.Match(this.LineItemID).Success)
            {
                // The message includes the pattern text, taken from the Regex's ToString.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for LineItemID, must match a pattern of " + regexLineItemID, new [] { "LineItemID" });
            }

            // EmployerReference (string) maxLength
            if(this.EmployerReference != null && this.EmployerReference.Length > 50)
            {
                // A length of exactly 50 passes; only 51 or more fails.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerReference, length must be less than 50.", new [] { "EmployerReference" });
            }

            // EmployerReference (string) minLength
            if(this.EmployerReference != null && this.EmployerReference.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerReference, length must be greater than 0.", new [] { "EmployerReference" });
            }

            // EmployerReference (string) pattern
            Regex regexEmployerReference = new Regex(@"[A-Za-z0-9áéíóúÁÉÍÓÚ =_^,~!\/'@:;£€$#%&\""'<>\\\\.*()\\[\\]{}+-?|]*", RegexOptions.CultureInvariant);
            // The pattern has no anchors, so Match succeeds as soon as it finds a match anywhere
            // in the value.
            if (this.EmployerReference != null && false == regexEmployerReference.Match(this.EmployerReference).Success)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerReference, must match a pattern of " + regexEmployerReference, new [] { "EmployerReference" });
            }

            // Ends the sequence. When no check fails, the caller receives an empty sequence.
            yield break;
        }
    }

}
