namespace Belvovan.ROS.Model
{
    #region Using Directives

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
    

    #endregion Using Directives

    /// <summary>
    /// Response carrying Rpns, NoRPNs and validation errors for an employer. Deserialization uses
    /// the protected parameterless constructor, so the public constructor's null checks do not
    /// apply to parsed responses. The Count properties return 0 for a null list, while the Get
    /// methods throw on a null list or a bad index. The agent member is named agentTain here but
    /// agentTAIN in the lookup response.
    /// </summary>
    [DataContract]
    public class NewRPNResponse : IEquatable<NewRPNResponse>, IValidatableObject
    {
        /// <summary>
        /// Get the number of RPNS elements.
        /// </summary>
        public int RPNSCount { get { if (this.Rpns != null) return this.Rpns.Count; return 0; } }
        /// <summary>
        /// Gets the RPNS element at the given index.
        /// </summary>
        public RPN GetRpn(int index) { return this.Rpns[index]; }

        /// <summary>
        /// Get the number of NoRPNS elements.
        /// </summary>
        public int NoRPNSCount { get { if (this.NoRPNs != null) return this.NoRPNs.Count; return 0; } }
        /// <summary>
        /// Gets the NoRPNS element at the given index.
        /// </summary>
        public RPNEmployeeID GetNoRpn(int index) { return this.NoRPNs[index]; }

        /// <summary>
        /// Get the number of ValidationErrors elements.
        /// </summary>
        public int ValidationErrorsCount { get { if (this.ValidationErrors != null) return this.ValidationErrors.Count; return 0; } }
        /// <summary>
        /// Gets the ValidationErrors element at the given index.
        /// </summary>
        public RPNError GetValidationError(int index) { return this.ValidationErrors[index]; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NewRPNResponse" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected NewRPNResponse() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="NewRPNResponse" /> class.
        /// </summary>
        /// <param name="employerName">employerName (required).</param>
        /// <param name="employerRegistrationNumber">employerRegistrationNumber (required).</param>
        /// <param name="agentTain">agentTain.</param>
        /// <param name="dateTimeEffective">dateTimeEffective (required).</param>
        /// <param name="rpns">rpns.</param>
        /// <param name="noRPNs">noRPNs.</param>
        /// <param name="validationErrors">validationErrors.</param>
        public NewRPNResponse(string employerName = default(string), string employerRegistrationNumber = default(string), string agentTain = default(string), DateTime? dateTimeEffective = default(DateTime?), List<RPN> rpns = default(List<RPN>), List<RPNEmployeeID> noRPNs = default(List<RPNEmployeeID>), List<RPNError> validationErrors = default(List<RPNError>))
        {
            // to ensure "employerName" is required (not null)
            if (employerName == null)
            {
                // Checks run in parameter order, so when several required arguments are null only
                // EmployerName is reported. An empty string passes.
                throw new InvalidDataException("employerName is a required property for NewRPNResponse and cannot be null");
            }
            this.EmployerName = employerName;
            // to ensure "employerRegistrationNumber" is required (not null)
            if (employerRegistrationNumber == null)
            {
                throw new InvalidDataException("employerRegistrationNumber is a required property for NewRPNResponse and cannot be null");
            }
            this.EmployerRegistrationNumber = employerRegistrationNumber;
            // to ensure "dateTimeEffective" is required (not null)
            if (dateTimeEffective == null)
            {
                // The type is nullable but the value is required. Any non-null date passes,
                // DateTime.MinValue included.
                throw new InvalidDataException("dateTimeEffective is a required property for NewRPNResponse and cannot be null");
            }
            this.DateTimeEffective = dateTimeEffective;
            // Optional members and lists are stored as given, and the lists are not copied.
            this.AgentTain = agentTain;
            this.Rpns = rpns;
            this.NoRPNs = noRPNs;
            this.ValidationErrors = validationErrors;
        }
        
        /// <summary>
        /// Gets or Sets EmployerName
        /// </summary>
        [DataMember(Name="employerName", EmitDefaultValue=false)]
        public string EmployerName { get; set; }

        /// <summary>
        /// Gets or Sets EmployerRegistrationNumber
        /// </summary>
        [DataMember(Name="employerRegistrationNumber", EmitDefaultValue=false)]
        public string EmployerRegistrationNumber { get; set; }

        /// <summary>
        /// Gets or Sets AgentTain
        /// </summary>
        [DataMember(Name="agentTain", EmitDefaultValue=false)]
        public string AgentTain { get; set; }

        /// <summary>
        /// Gets or Sets DateTimeEffective
        /// </summary>
        [DataMember(Name="dateTimeEffective", EmitDefaultValue=false)]
        public DateTime? DateTimeEffective { get; set; }

        /// <summary>
        /// Gets or Sets Rpns
        /// </summary>
        [DataMember(Name="rpns", EmitDefaultValue=false)]
        public List<RPN> Rpns { get; set; }

        /// <summary>
        /// Gets or Sets NoRPNs
        /// </summary>
        [DataMember(Name="noRPNs", EmitDefaultValue=false)]
        public List<RPNEmployeeID> NoRPNs { get; set; }

        /// <summary>
        /// Gets or Sets ValidationErrors
        /// </summary>
        [DataMember(Name="validationErrors", EmitDefaultValue=false)]
        public List<RPNError> ValidationErrors { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class NewRPNResponse {\n");
            sb.Append("  EmployerName: ").Append(EmployerName).Append("\n");
            sb.Append("  EmployerRegistrationNumber: ").Append(EmployerRegistrationNumber).Append("\n");
            sb.Append("  AgentTain: ").Append(AgentTain).Append("\n");
            // This prints in the current culture's format, and a null value appends nothing.
            sb.Append("  DateTimeEffective: ").Append(DateTimeEffective).Append("\n");
            // Lists print their type name, not their elements.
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
            // This uses the DataMember names, and null members are left out.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast gives null for a null or unrelated object, so those compare unequal.
            return this.Equals(input as NewRPNResponse);
        }

        /// <summary>
        /// Returns true if NewRPNResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of NewRPNResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(NewRPNResponse input)
        {
            if (input == null)
                return false;

            // Names and registration numbers compare ordinally and case-sensitively, so "1234567T"
            // and "1234567t" differ although the registration pattern accepts both.
            // DateTimeEffective compares ticks only. Lists must hold equal elements in the same
            // order, and a null list and an empty list are unequal.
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
            unchecked // Overflow is fine, just wrap
            {
                // This uses seed 41 and factor 59, as in the other models. Null members add
                // nothing, so responses that differ only in which member holds a value can share a
                // hash. For example, EmployerName "x" alone and AgentTain "x" alone both give 41 *
                // 59 + the hash of "x".
                int hashCode = 41;
                if (this.EmployerName != null)
                    hashCode = (hashCode * 59) + this.EmployerName.GetHashCode();
                if (this.EmployerRegistrationNumber != null)
                    hashCode = (hashCode * 59) + this.EmployerRegistrationNumber.GetHashCode();
                if (this.AgentTain != null)
                    hashCode = (hashCode * 59) + this.AgentTain.GetHashCode();
                if (this.DateTimeEffective != null)
                    hashCode = (hashCode * 59) + this.DateTimeEffective.GetHashCode();
                if (this.Rpns != null)
                    hashCode = (hashCode * 59) + ListHash.Of(this.Rpns);
                if (this.NoRPNs != null)
                    hashCode = (hashCode * 59) + ListHash.Of(this.NoRPNs);
                if (this.ValidationErrors != null)
                    hashCode = (hashCode * 59) + ListHash.Of(this.ValidationErrors);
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
            // EmployerName (string) maxLength
            if(this.EmployerName != null && this.EmployerName.Length > 100)
            {
                // Lengths up to 100 pass, and 101 yields this result.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerName, length must be less than 100.", new [] { "EmployerName" });
            }

            // EmployerName (string) minLength
            if(this.EmployerName != null && this.EmployerName.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerName, length must be greater than 0.", new [] { "EmployerName" });
            }

            // EmployerName (string) pattern
            Regex regexEmployerName = new Regex(@"[A-Za-z0-9áéíóúÁÉÍÓÚ =_^,~!\/'@:;£€$#%&\""'<>\\\\.*()\\[\\]{}+-?|]*", RegexOptions.CultureInvariant);
            // A null EmployerName skips the pattern check.
            if (this.EmployerName != null && false == regexEmployerName.Match(this.EmployerName).Success)
            {
                // Concatenating the Regex adds its pattern text to the message.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerName, must match a pattern of " + regexEmployerName, new [] { "EmployerName" });
            }

            // EmployerRegistrationNumber (string) maxLength
            if(this.EmployerRegistrationNumber != null && this.EmployerRegistrationNumber.Length > 100)
            {
                // Lengths up to 100 pass, and 101 yields this result.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerRegistrationNumber, length must be less than 100.", new [] { "EmployerRegistrationNumber" });
            }

            // EmployerRegistrationNumber (string) minLength
            if(this.EmployerRegistrationNumber != null && this.EmployerRegistrationNumber.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerRegistrationNumber, length must be greater than 0.", new [] { "EmployerRegistrationNumber" });
            }

            // EmployerRegistrationNumber (string) pattern
            Regex regexEmployerRegistrationNumber = new Regex(@"[0-9]{7,8}[A-Wa-w][A-ITWXZa-itwxz ]?", RegexOptions.CultureInvariant);
            // This is the same pattern as EmployerReg in the lookup response. Both "1234567T" and
            // "12345678TA" match, and null skips the check.
            if (this.EmployerRegistrationNumber != null && false == regexEmployerRegistrationNumber.Match(this.EmployerRegistrationNumber).Success)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerRegistrationNumber, must match a pattern of " + regexEmployerRegistrationNumber, new [] { "EmployerRegistrationNumber" });
            }

            // AgentTain (string) pattern
            Regex regexAgentTain = new Regex(@"[0-9]{5}[A-Wa-w]", RegexOptions.CultureInvariant);
            // AgentTain is optional, so null skips the check. For example, "12345A" matches.
            if (this.AgentTain != null && false == regexAgentTain.Match(this.AgentTain).Success)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for AgentTain, must match a pattern of " + regexAgentTain, new [] { "AgentTain" });
            }

            // Results come lazily as the caller enumerates, one per failing rule, so one member
            // can yield several.
            yield break;
        }
    }
}
