using System;
using System.Linq;
using System.IO;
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
    /// BatchStatus
    /// </summary>
    [DataContract]
    public class BatchStatus :  IEquatable<BatchStatus>, IValidatableObject
    {
        /// <summary>
        /// Gets or Sets ProcessingStatus
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum ProcessingStatusEnum
        {
            /// <summary>
            /// Enum NOTACKNOWLEDGED for value: NOT_ACKNOWLEDGED
            /// </summary>
            [EnumMember(Value = "NOT_ACKNOWLEDGED")]
            NOTACKNOWLEDGED = 1,
            
            /// <summary>
            /// Enum PENDING for value: PENDING
            /// </summary>
            [EnumMember(Value = "PENDING")]
            PENDING = 2,
            
            /// <summary>
            /// Enum COMPLETED for value: COMPLETED
            /// </summary>
            [EnumMember(Value = "COMPLETED")]
            COMPLETED = 3,
            
            /// <summary>
            /// Enum PROCESSED for value: PROCESSED
            /// </summary>
            [EnumMember(Value = "PROCESSED")]
            PROCESSED = 4
        }

        /// <summary>
        /// Gets or Sets ProcessingStatus
        /// </summary>
        [DataMember(Name="processingStatus", EmitDefaultValue=false)]
        public ProcessingStatusEnum ProcessingStatus { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchStatus" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected BatchStatus() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="BatchStatus" /> class.
        /// </summary>
        /// <param name="index">Index of the batch in the batch request (required).</param>
        /// <param name="processingStatus">processingStatus (required).</param>
        public BatchStatus(int? index = default(int?), ProcessingStatusEnum processingStatus = default(ProcessingStatusEnum))
        {
            // to ensure "index" is required (not null)
            if (index == null)
            {
                // Index is the only member this constructor enforces; null throws
                // InvalidDataException from System.IO. The protected JSON constructor above skips
                // this check, so a deserialized instance can carry a null Index.
                throw new InvalidDataException("index is a required property for BatchStatus and cannot be null");
            }
            else
            {
                this.Index = index;
            }
            
            // An enum can't be null, so nothing is checked. The default argument gives 0, which
            // names no ProcessingStatusEnum member because the members start at 1.
            this.ProcessingStatus = processingStatus;
        }
        
        /// <summary>
        /// Index of the batch in the batch request
        /// </summary>
        /// <value>Index of the batch in the batch request</value>
        [DataMember(Name="index", EmitDefaultValue=false)]
        public int? Index { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class BatchStatus {\n");
            // The status prints as its member name, such as PENDING, and an undefined value such
            // as 0 prints as the number.
            sb.Append("  Index: ").Append(Index).Append("\n");
            sb.Append("  ProcessingStatus: ").Append(ProcessingStatus).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // ProcessingStatus goes out as its EnumMember text, such as NOT_ACKNOWLEDGED.
            // EmitDefaultValue=false omits a status of 0 and a null Index. An Index of 0 is still
            // written, because the default for int? is null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as BatchStatus);
        }

        /// <summary>
        /// Returns true if BatchStatus instances are equal
        /// </summary>
        /// <param name="input">Instance of BatchStatus to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(BatchStatus input)
        {
            if (input == null)
                return false;

            // Index compares by value through lifted ==, so two nulls match and a null never
            // matches a number.
            return 
                (
                    this.Index == input.Index ||
                    (this.Index != null &&
                    this.Index.Equals(input.Index))
                ) && 
                (
                    this.ProcessingStatus == input.ProcessingStatus ||
                    (this.ProcessingStatus != null &&
                    this.ProcessingStatus.Equals(input.ProcessingStatus))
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
                // With Index 2 and PENDING (2) the result is (41*59 + 2)*59 + 2 = 2421*59 + 2 =
                // 142841.
                int hashCode = 41;
                if (this.Index != null)
                    hashCode = hashCode * 59 + this.Index.GetHashCode();
                if (this.ProcessingStatus != null)
                    hashCode = hashCode * 59 + this.ProcessingStatus.GetHashCode();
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
            // No member rules are checked here, so Validate yields nothing, even for a status of
            // 0.
            yield break;
        }
    }
}
