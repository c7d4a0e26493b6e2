using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Collections;

using System.Runtime.Serialization;
using Newtonsoft.Json;

using System.ComponentModel.DataAnnotations;

namespace Belvovan.ROS.Model
{
    [DataContract]
    public class LookupRPNResponse : IEquatable<LookupRPNResponse>, IValidatableObject
    {
        /// <summary>
        /// Gets the count of the rpns object array
        /// </summary>
        public int RPNSCount 
        {
            // Returns 0 instead of throwing when the list is null, so callers can loop from 0 to
            // RPNSCount - 1 without a null check.
            get
            {
                if (Rpns != null)
                    return Rpns.Count;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Returns the rpn object at a given index position
        /// </summary>
        /// <param name="index">index of the rpn object to retrieve</param>
        /// <returns name="retVal">Returns the rpn object</returns>
        public RPN GetRpn(int index)
        {
            // Valid indexes are 0 to RPNSCount - 1. When Rpns is null there is no valid index, and
            // the list indexer throws for any index outside its range.
            return Rpns[index];
        }
        /// <summary>
        /// Gets the count of the noRPNs object array
        /// </summary>
        public int NoRPNSCount 
        {
            // Returns 0 when NoRPNs is null, for the same looping pattern as RPNSCount.
            get
            {
                if (NoRPNs != null)
                    return NoRPNs.Count;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Returns the rpNEmployeeID object at a given index position
        /// </summary>
        /// <param name="index">index of the rpNEmployeeID object to retrieve</param>
        /// <returns name="retVal">Returns the rpNEmployeeID object</returns>
        public RPNEmployeeID GetNoRpn(int index)
        {
            // Valid indexes are 0 to NoRPNSCount - 1. With NoRPNs null no index is valid.
            return NoRPNs[index];
        }
        /// <summary>
        /// Gets the count of the validationErrors object array
        /// </summary>
        public int ValidationErrorsCount 
        {
            // Returns 0 when ValidationErrors is null.
            get
            {
                if (ValidationErrors != null)
                    return ValidationErrors.Count;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Returns the rPNError object at a given index position
        /// </summary>
        /// <param name="index">index of the rPNError object to retrieve</param>
        /// <returns name="retVal">Returns the rPNError object</returns>
        public RPNError GetValidationError(int index)
        {
            // Valid indexes are 0 to ValidationErrorsCount - 1. With ValidationErrors null no
            // index is valid.
            return ValidationErrors[index];
        }
		/// <summary>
		/// Initializes a new instance of the <see cref="LookupRPNResponse" /> class.
		/// </summary>
		[JsonConstructorAttribute]
        protected LookupRPNResponse() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="LookupRPNResponse" /> class.
		/// </summary>
		/// <param name="employerName">Revenues unique employer name. (required).</param>
		/// <param name="employerRegistrationNumber">Revenues unique reference for the employer (eight digits followed by suffix).  This does not change. (required).</param>
		/// <param name="agentTain">Tax registration number of the Agent making service on behalf of the Employer. .</param>
		/// <param name="taxYear">The Tax Year in which the operation of the RPN code takes effect. (required).</param>
		/// <param name="totalRPNCount">Total Count of RPN Codes found. (required).</param>
		/// <param name="dateTimeEffective">Returns the time at which period of currency starts for the RPN(s). (required).</param>
		/// <param name="rpns">rpns.</param>
		/// <param name="noRPNs">noRPNs.</param>
		/// <param name="validationErrors">validationErrors.</param>
        public LookupRPNResponse(string employerName = default(string), string employerRegistrationNumber = default(string), string agentTain = default(string), int? taxYear = default(int?), int? totalRPNCount = default(int?), DateTime? dateTimeEffective = default(DateTime?), List<RPN> rpns = default(List<RPN>), List<RPNEmployeeID> noRPNs = default(List<RPNEmployeeID>), List<RPNError> validationErrors = default(List<RPNError>))
        {
            // to ensure "employerName" is required (not null)
            if (employerName == null)
            {
                // Required values are checked in parameter order, and the first null one stops
                // construction with InvalidDataException.
                throw new InvalidDataException("employerName is a required property for LookupRPNResponse and cannot be null");
            }
            else
            {
                this.EmployerName = employerName;
            }
            // to ensure "employerRegistrationNumber" is required (not null)
            if (employerRegistrationNumber == null)
            {
                throw new InvalidDataException("employerRegistrationNumber is a required property for LookupRPNResponse and cannot be null");
            }
            else
            {
                this.EmployerRegistrationNumber = employerRegistrationNumber;
            }
            // to ensure "taxYear" is required (not null)
            if (taxYear == null)
            {
                throw new InvalidDataException("taxYear is a required property for LookupRPNResponse and cannot be null");
            }
            else
            {
                this.TaxYear = taxYear;
            }
            // to ensure "totalRPNCount" is required (not null)
            if (totalRPNCount == null)
            {
                throw new InvalidDataException("totalRPNCount is a required property for LookupRPNResponse and cannot be null");
            }
            else
            {
                // Nothing here ties TotalRPNCount to the length of rpns, so the two can differ.
                this.TotalRPNCount = totalRPNCount;
            }
            // to ensure "dateTimeEffective" is required (not null)
            if (dateTimeEffective == null)
            {
                throw new InvalidDataException("dateTimeEffective is a required property for LookupRPNResponse and cannot be null");
            }
            else
            {
                this.DateTimeEffective = dateTimeEffective;
            }
            // These run only after every required value above has passed, so no instance is ever
            // returned half-built. The lists are stored as given, so later changes the caller
            // makes to them show through this object.
            this.AgentTain = agentTain;
            this.Rpns = rpns;
            this.NoRPNs = noRPNs;
            this.ValidationErrors = validationErrors;
        }
        
        /// <summary>
        /// Revenues unique employer name.
        /// </summary>
        /// <value>Revenues unique employer name.</value>
        [DataMember(Name="employerName", EmitDefaultValue=false)]
        public string EmployerName { get; set; }

        /// <summary>
        /// Revenues unique reference for the employer (eight digits followed by suffix).  This does not change.
        /// </summary>
        /// <value>Revenues unique reference for the employer (eight digits followed by suffix).  This does not change.</value>
        [DataMember(Name="employerRegistrationNumber", EmitDefaultValue=false)]
        public string EmployerRegistrationNumber { get; set; }

        /// <summary>
        /// Tax registration number of the Agent making service on behalf of the Employer. 
        /// </summary>
        /// <value>Tax registration number of the Agent making service on behalf of the Employer. </value>
        [DataMember(Name="agentTain", EmitDefaultValue=false)]
        public string AgentTain { get; set; }

        /// <summary>
        /// The Tax Year in which the operation of the RPN code takes effect.
        /// </summary>
        /// <value>The Tax Year in which the operation of the RPN code takes effect.</value>
        [DataMember(Name="taxYear", EmitDefaultValue=false)]
        public int? TaxYear { get; set; }

        /// <summary>
        /// Total Count of RPN Codes found.
        /// </summary>
        /// <value>Total Count of RPN Codes found.</value>
        [DataMember(Name="totalRPNCount", EmitDefaultValue=false)]
        public int? TotalRPNCount { get; set; }

        /// <summary>
        /// Returns the time at which period of currency starts for the RPN(s).
        /// </summary>
        /// <value>Returns the time at which period of currency starts for the RPN(s).</value>
        [DataMember(Name="dateTimeEffective", EmitDefaultValue=false)]
        public DateTime? DateTimeEffective { get; set; }

        /// <summary>
        /// Returns an array of RPN objects
        /// </summary>
        /// <value>Returns an array of RPN objects</value>
        [DataMember(Name="rpns", EmitDefaultValue=false)]
        public List<RPN> Rpns { get; set; }

        /// <summary>
        /// Returns an array of NoRPNs objects
        /// </summary>
        /// <value>Returns an array of NoRPNs objects</value>
        [DataMember(Name="noRPNs", EmitDefaultValue=false)]
        public List<RPNEmployeeID> NoRPNs { get; set; }

        /// <summary>
        /// An array of validation errors
        /// </summary>
        /// <value>An array of validation errors</value>
        [DataMember(Name="validationErrors", EmitDefaultValue=false)]
        public List<RPNError> ValidationErrors { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // The text output follows the same field order as the constructor and Equals.
            var sb = new StringBuilder();
            sb.Append("class LookupRPNResponse {\n");
            sb.Append("  EmployerName: ").Append(EmployerName).Append("\n");
            sb.Append("  EmployerRegistrationNumber: ").Append(EmployerRegistrationNumber).Append("\n");
            sb.Append("  AgentTain: ").Append(AgentTain).Append("\n");
            sb.Append("  TaxYear: ").Append(TaxYear).Append("\n");
            sb.Append("  TotalRPNCount: ").Append(TotalRPNCount).Append("\n");
            sb.Append("  DateTimeEffective: ").Append(DateTimeEffective).Append("\n");
            // Appending a list writes its type name, not its items, and a null field leaves the
            // value blank.
            sb.Append("  Rpns: ").Append(Rpns).Append("\n");
            sb.Append("  NoRPNs: ").Append(NoRPNs).Append("\n");
            sb.Append("  ValidationErrors: ").Append(ValidationErrors).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Because the class is a DataContract, Json.NET writes only DataMember properties
            // under their DataMember names and leaves out null ones, so RPNSCount, NoRPNSCount and
            // ValidationErrorsCount never appear in the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // "as" yields null for any other type, which the typed overload turns into false.
            return this.Equals(input as LookupRPNResponse);
        }

        /// <summary>
        /// Returns true if LookupRPNResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of LookupRPNResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(LookupRPNResponse input)
        {
            if (input == null)
                return false;

            // Null fields count as equal to null. Lists are compared item by item with each item's
            // Equals, so order matters and a null list never equals an empty one.
            return 
                (
                    this.EmployerName == input.EmployerName ||
                    (this.EmployerName != null &&
                    this.EmployerName.Equals(input.EmployerName))
                ) && 
                (
                    this.EmployerRegistrationNumber == input.EmployerRegistrationNumber ||
                    (this.EmployerRegistrationNumber != null &&
                    this.EmployerRegistrationNumber.Equals(input.EmployerRegistrationNumber))
                ) && 
                (
                    this.AgentTain == input.AgentTain ||
                    (this.AgentTain != null &&
                    this.AgentTain.Equals(input.AgentTain))
                ) && 
                (
                    this.TaxYear == input.TaxYear ||
                    (this.TaxYear != null &&
                    this.TaxYear.Equals(input.TaxYear))
                ) && 
                (
                    this.TotalRPNCount == input.TotalRPNCount ||
                    (this.TotalRPNCount != null &&
                    this.TotalRPNCount.Equals(input.TotalRPNCount))
                ) && 
                (
                    this.DateTimeEffective == input.DateTimeEffective ||
                    (this.DateTimeEffective != null &&
                    this.DateTimeEffective.Equals(input.DateTimeEffective))
                ) && 
                (
                    this.Rpns == input.Rpns ||
                    this.Rpns != null &&
                    input.Rpns != null &&
                    this.Rpns.SequenceEqual(input.Rpns)
                ) && 
                (
                    this.NoRPNs == input.NoRPNs ||
                    this.NoRPNs != null &&
                    input.NoRPNs != null &&
                    this.NoRPNs.SequenceEqual(input.NoRPNs)
                ) && 
                (
                    this.ValidationErrors == input.ValidationErrors ||
                    this.ValidationErrors != null &&
                    input.ValidationErrors != null &&
                    this.ValidationErrors.SequenceEqual(input.ValidationErrors)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Multiplication may overflow int, and unchecked lets it wrap instead of throwing when
            // overflow checking is enabled for the build.
            unchecked // Overflow is fine, just wrap
            {
                // Seed 41 and multiplier 59 fold each non-null field in turn, and wrapping is
                // allowed. With only EmployerName set to a string hashing to h, the result is 41 *
                // 59 + h = 2419 + h, and an instance with no fields set hashes to 41.
                int hashCode = 41;
                if (this.EmployerName != null)
                    hashCode = hashCode * 59 + this.EmployerName.GetHashCode();
                if (this.EmployerRegistrationNumber != null)
                    hashCode = hashCode * 59 + this.EmployerRegistrationNumber.GetHashCode();
                if (this.AgentTain != null)
                    hashCode = hashCode * 59 + this.AgentTain.GetHashCode();
                if (this.TaxYear != null)
                    hashCode = hashCode * 59 + this.TaxYear.GetHashCode();
                if (this.TotalRPNCount != null)
                    hashCode = hashCode * 59 + this.TotalRPNCount.GetHashCode();
                if (this.DateTimeEffective != null)
                    hashCode = hashCode * 59 + this.DateTimeEffective.GetHashCode();
                if (this.Rpns != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.Rpns);
                if (this.NoRPNs != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.NoRPNs);
                if (this.ValidationErrors != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.ValidationErrors);
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // EmployerName (string) maxLength
            if(this.EmployerName != null && this.EmployerName.Length > 100)
            {
                // A 100-character name passes and a 101-character name fails.
                yield return new ValidationResult("Invalid value for EmployerName, length must be less than 100.", new [] { "EmployerName" });
            }

            // EmployerName (string) minLength
            if(this.EmployerName != null && this.EmployerName.Length < 0)
            {
                yield return new ValidationResult("Invalid value for EmployerName, length must be greater than 0.", new [] { "EmployerName" });
            }

            // EmployerName (string) pattern
            Regex regexEmployerName = new Regex(@"[A-Za-z0-9áéíóúÁÉÍÓÚ =_^,~!\/'@:;£€$#%&\""'<>\\\\.*()\\[\\]{}+-?|]*", RegexOptions.CultureInvariant);
            if (this.EmployerName != null && false == regexEmployerName.Match(this.EmployerName).Success)
            {
                // Concatenating the Regex writes its pattern text into the message.
                yield return new ValidationResult("Invalid value for EmployerName, must match a pattern of " + regexEmployerName, new [] { "EmployerName" });
            }

            // EmployerRegistrationNumber (string) maxLength
            if(this.EmployerRegistrationNumber != null && this.EmployerRegistrationNumber.Length > 100)
            {
                yield return new ValidationResult("Invalid value for EmployerRegistrationNumber, length must be less than 100.", new [] { "EmployerRegistrationNumber" });
            }

            // EmployerRegistrationNumber (string) minLength
            if(this.EmployerRegistrationNumber != null && this.EmployerRegistrationNumber.Length < 0)
            {
                yield return new ValidationResult("Invalid value for EmployerRegistrationNumber, length must be greater than 0.", new [] { "EmployerRegistrationNumber" });
            }

            // EmployerRegistrationNumber (string) pattern
            Regex regexEmployerRegistrationNumber = new Regex(@"[0-9]{7,8}[A-Wa-w][A-ITWXZa-itwxz ]?", RegexOptions.CultureInvariant);
            if (this.EmployerRegistrationNumber != null && false == regexEmployerRegistrationNumber.Match(this.EmployerRegistrationNumber).Success)
            {
                yield return new ValidationResult("Invalid value for EmployerRegistrationNumber, must match a pattern of " + regexEmployerRegistrationNumber, new [] { "EmployerRegistrationNumber" });
            }

            // AgentTain (string) pattern
            Regex regexAgentTain = new Regex(@"[0-9]{5}[A-Wa-w]", RegexOptions.CultureInvariant);
            // AgentTain is optional, so its pattern is checked only when a value is present.
            if (this.AgentTain != null && false == regexAgentTain.Match(this.AgentTain).Success)
            {
                yield return new ValidationResult("Invalid value for AgentTain, must match a pattern of " + regexAgentTain, new [] { "AgentTain" });
            }

            // TaxYear (int?) maximum
            if(this.TaxYear > (int?)2100)
            {
                yield return new ValidationResult("Invalid value for TaxYear, must be a value less than or equal to 2100.", new [] { "TaxYear" });
            }

            // TaxYear (int?) minimum
            if(this.TaxYear < (int?)2000)
            {
                yield return new ValidationResult("Invalid value for TaxYear, must be a value greater than or equal to 2000.", new [] { "TaxYear" });
            }

            yield break;
        }
    }

}
