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
    /// Submission status associated to a unique Submission ID.
    /// </summary>
    [DataContract]
    public class SubmissionStatus :  IEquatable<SubmissionStatus>, IValidatableObject
    {
        /// <summary>
        /// Defines Status
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum StatusEnum
        {
            /// <summary>
            /// Enum NOTACKNOWLEDGED for NOT_ACKNOWLEDGED
            /// </summary>
            [EnumMember(Value = "NOT_ACKNOWLEDGED")]
            NOTACKNOWLEDGED = 1,

            /// <summary>
            /// Enum PENDING for PENDING
            /// </summary>
            [EnumMember(Value = "PENDING")]
            PENDING = 2,

            /// <summary>
            /// Enum COMPLETED for COMPLETED
            /// </summary>
            [EnumMember(Value = "COMPLETED")]
            COMPLETED = 3,

            /// <summary>
            /// Enum PROCESSED for PROCESSED
            /// </summary>
            [EnumMember(Value = "PROCESSED")]
            PROCESSED = 4        }
        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [DataMember(Name="status", EmitDefaultValue=false)]
        public StatusEnum Status { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="SubmissionStatus" /> class.
        /// </summary>
        /// <param name="submissionID">The unique identifier assigned to a submission to ROS. (required).</param>
        /// <param name="status">status (required).</param>
        /// <param name="submissionSummary">submissionSummary.</param>
        [JsonConstructorAttribute]
        protected SubmissionStatus() { }
        /// <summary>
        /// Only submissionID is refused when null. If status is not supplied it is 0, which no
        /// StatusEnum member names. submissionSummary may be left null. Deserialization uses the
        /// protected constructor and skips this check.
        /// </summary>
        public SubmissionStatus(string submissionID = default(string), StatusEnum status = default(StatusEnum), SubmissionSummary submissionSummary = default(SubmissionSummary))
        {
            // to ensure "submissionID" is required (not null)
            if (submissionID == null)
            {
                throw new InvalidDataException("submissionID is a required property for SubmissionStatus and cannot be null");
            }
            else
            {
                this.SubmissionID = submissionID;
            }
            // Stored as given, so a value cast from an int outside 1 to 4 is kept.
            this.Status = status;
            this.SubmissionSummary = submissionSummary;
        }
        
        /// <summary>
        /// The unique identifier assigned to a submission to ROS.
        /// </summary>
        /// <value>The unique identifier assigned to a submission to ROS.</value>
        [DataMember(Name="submissionID", EmitDefaultValue=false)]
        public string SubmissionID { get; set; }

        /// <summary>
        /// Gets or Sets SubmissionSummary
        /// </summary>
        [DataMember(Name="submissionSummary", EmitDefaultValue=false)]
        public SubmissionSummary SubmissionSummary { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class SubmissionStatus {\n");
            sb.Append("  SubmissionID: ").Append(SubmissionID).Append("\n");
            // Prints the member name, so NOTACKNOWLEDGED appears here without the underscore that
            // the JSON form "NOT_ACKNOWLEDGED" has. A status of 0 prints as "0".
            sb.Append("  Status: ").Append(Status).Append("\n");
            // The summary's own ToString output is nested here as a multi-line block. A null
            // summary prints nothing after the label.
            sb.Append("  SubmissionSummary: ").Append(SubmissionSummary).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // StringEnumConverter writes the EnumMember text, for example "NOT_ACKNOWLEDGED",
            // rather than the number. Because EmitDefaultValue is false, a status of 0 and a null
            // summary are both left out.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as SubmissionStatus);
        }

        /// <summary>
        /// Returns true if SubmissionStatus instances are equal
        /// </summary>
        /// <param name="input">Instance of SubmissionStatus to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(SubmissionStatus input)
        {
            if (input == null)
                return false;

            // The summary is compared by value through SubmissionSummary.Equals, so two separate
            // summaries with the same totals count as equal. Status is a non-nullable enum, so it
            // is compared by its numeric value.
            return 
                (
                    this.SubmissionID == input.SubmissionID ||
                    (this.SubmissionID != null &&
                    this.SubmissionID.Equals(input.SubmissionID))
                ) && 
                (
                    this.Status == input.Status ||
                    this.Status.Equals(input.Status)
                ) && 
                (
                    this.SubmissionSummary == input.SubmissionSummary ||
                    (this.SubmissionSummary != null &&
                    this.SubmissionSummary.Equals(input.SubmissionSummary))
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
                // Status can never be null, so it is always mixed in. An enum hashes as its
                // underlying value. For example, with SubmissionID and the summary null and Status
                // COMPLETED, the result is 41 * 59 + 3 = 2422.
                int hashCode = 41;
                if (this.SubmissionID != null)
                    hashCode = hashCode * 59 + this.SubmissionID.GetHashCode();
                hashCode = hashCode * 59 + this.Status.GetHashCode();
                if (this.SubmissionSummary != null)
                    hashCode = hashCode * 59 + this.SubmissionSummary.GetHashCode();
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
            // SubmissionID (string) maxLength
            if (this.SubmissionID != null && this.SubmissionID.Length > 50)
            {
                // Up to 50 characters inclusive pass. A 51-character ID yields this result.
                yield return new ValidationResult("Invalid value for SubmissionID, length must be less than 50.", new [] { "SubmissionID" });
            }

            // SubmissionID (string) minLength
            if (this.SubmissionID != null && this.SubmissionID.Length < 0)
            {
                yield return new ValidationResult("Invalid value for SubmissionID, length must be greater than 0.", new [] { "SubmissionID" });
            }

            // SubmissionID (string) pattern
            Regex regexSubmissionID = new Regex(@"^[A-Za-z0-9_\\-]*\z", RegexOptions.CultureInvariant);
            if (this.SubmissionID != null && false == regexSubmissionID.Match(this.SubmissionID).Success)
            {
                yield return new ValidationResult("Invalid value for SubmissionID, must match a pattern of " + regexSubmissionID, new [] { "SubmissionID" });
            }

            // Status and SubmissionSummary are not checked here, and the summary's own Validate is
            // not invoked by this method.
            yield break;
        }
    }

}
