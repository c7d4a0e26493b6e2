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
    /// HandshakeResponse
    /// </summary>
    [DataContract]
    public class HandshakeResponse :  IEquatable<HandshakeResponse>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HandshakeResponse" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected HandshakeResponse() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="HandshakeResponse" /> class.
        /// </summary>
        /// <param name="connectionStatus">connectionStatus (required).</param>
        public HandshakeResponse(string connectionStatus = default(string))
        {
            // to ensure "connectionStatus" is required (not null)
            if (connectionStatus == null)
            {
                // Only null is refused. Instances built by deserialization go through the
                // protected constructor and skip this check.
                throw new InvalidDataException("connectionStatus is a required property for HandshakeResponse and cannot be null");
            }
            else
            {
                this.ConnectionStatus = connectionStatus;
            }
        }
        
        /// <summary>
        /// Gets or Sets ConnectionStatus
        /// </summary>
        [DataMember(Name="connectionStatus", EmitDefaultValue=false)]
        public string ConnectionStatus { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class HandshakeResponse {\n");
            // The status prints verbatim, and a null prints as empty text.
            sb.Append("  ConnectionStatus: ").Append(ConnectionStatus).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Written under the key connectionStatus. The value is kept as received text, and this
            // class holds no fixed set of allowed values.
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
            return this.Equals(input as HandshakeResponse);
        }

        /// <summary>
        /// Returns true if HandshakeResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of HandshakeResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(HandshakeResponse input)
        {
            if (input == null)
                return false;

            // Null equals null; otherwise the comparison is ordinal and case-sensitive.
            return 
                (
                    this.ConnectionStatus == input.ConnectionStatus ||
                    (this.ConnectionStatus != null &&
                    this.ConnectionStatus.Equals(input.ConnectionStatus))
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
                // A set status gives 41*59 + its string hash; a null status gives 41.
                int hashCode = 41;
                if (this.ConnectionStatus != null)
                    hashCode = hashCode * 59 + this.ConnectionStatus.GetHashCode();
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
            // No checks run beyond the constructor's null test, so this yields no results.
            yield break;
        }
    }
}
