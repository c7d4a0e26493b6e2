using System;
using System.Linq;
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
    /// OtherPayments
    /// </summary>
    [DataContract]
    public class OtherPayments :  IEquatable<OtherPayments>, IValidatableObject
    {
        /// <summary>
        /// Gets or Sets PaymentCode
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum PaymentCodeEnum
        {
            /// <summary>
            /// Enum COVID19 for value: COVID19
            /// </summary>
            [EnumMember(Value = "COVID19")]
            COVID19 = 1,
            
            /// <summary>
            /// Enum EWSS for value: EWSS
            /// </summary>
            [EnumMember(Value = "EWSS")]
            EWSS = 2,
            
            /// <summary>
            /// Enum EWSSPHR for value: EWSS_PHR
            /// </summary>
            [EnumMember(Value = "EWSS_PHR")]
            EWSSPHR = 3,
            
            /// <summary>
            /// Enum CODE1 for value: CODE_1
            /// </summary>
            [EnumMember(Value = "CODE_1")]
            CODE1 = 4,
            
            /// <summary>
            /// Enum CODE2 for value: CODE_2
            /// </summary>
            [EnumMember(Value = "CODE_2")]
            CODE2 = 5,
            
            /// <summary>
            /// Enum CODE3 for value: CODE_3
            /// </summary>
            [EnumMember(Value = "CODE_3")]
            CODE3 = 6,
            
            /// <summary>
            /// Enum CODE4 for value: CODE_4
            /// </summary>
            [EnumMember(Value = "CODE_4")]
            CODE4 = 7,
            
            /// <summary>
            /// Enum CODE5 for value: CODE_5
            /// </summary>
            [EnumMember(Value = "CODE_5")]
            CODE5 = 8
        }

        /// <summary>
        /// Gets or Sets PaymentCode
        /// </summary>
        [DataMember(Name="paymentCode", EmitDefaultValue=false)]
        public PaymentCodeEnum PaymentCode { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OtherPayments" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected OtherPayments() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="OtherPayments" /> class.
        /// </summary>
        /// <param name="paymentCode">paymentCode (required).</param>
        /// <param name="paymentValue">paymentValue.</param>
        public OtherPayments(PaymentCodeEnum paymentCode = default(PaymentCodeEnum), decimal? paymentValue = default(decimal?))
        {
            // An enum can't be null, so there is nothing to check. The default argument gives 0,
            // which names no PaymentCodeEnum member because the members start at 1.
            this.PaymentCode = paymentCode;
            // PaymentValue is optional. Null is left out of the JSON and passes both range checks.
            this.PaymentValue = paymentValue;
        }
        
        /// <summary>
        /// Gets or Sets PaymentValue
        /// </summary>
        [DataMember(Name="paymentValue", EmitDefaultValue=false)]
        public decimal? PaymentValue { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class OtherPayments {\n");
            sb.Append("  PaymentCode: ").Append(PaymentCode).Append("\n");
            // A null value prints as empty text. A set value uses decimal.ToString in the current
            // culture, so the separator may be a comma.
            sb.Append("  PaymentValue: ").Append(PaymentValue).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // PaymentCode goes out as its EnumMember text, for example EWSS_PHR for EWSSPHR. A
            // code of 0 is omitted under EmitDefaultValue=false.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as OtherPayments);
        }

        /// <summary>
        /// Returns true if OtherPayments instances are equal
        /// </summary>
        /// <param name="input">Instance of OtherPayments to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(OtherPayments input)
        {
            if (input == null)
                return false;

            // Decimal equality ignores scale, so 10.0 and 10.00 are equal. Two null values match,
            // and null never matches a number.
            return 
                (
                    this.PaymentCode == input.PaymentCode ||
                    (this.PaymentCode != null &&
                    this.PaymentCode.Equals(input.PaymentCode))
                ) && 
                (
                    this.PaymentValue == input.PaymentValue ||
                    (this.PaymentValue != null &&
                    this.PaymentValue.Equals(input.PaymentValue))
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
                // With EWSS (2) and no value the result is 41*59 + 2 = 2421; a value adds one more
                // hash*59 + value hash step.
                int hashCode = 41;
                if (this.PaymentCode != null)
                    hashCode = hashCode * 59 + this.PaymentCode.GetHashCode();
                if (this.PaymentValue != null)
                    hashCode = hashCode * 59 + this.PaymentValue.GetHashCode();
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
            // PaymentValue (decimal) maximum
            if(this.PaymentValue > 999999999.99m)
            {
                // The accepted range is -999999999 to 999999999.99 inclusive, so 999999999.99
                // passes and 1000000000 is reported. Comparisons with a null PaymentValue are
                // false, so a missing value passes both checks.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PaymentValue, must be a value less than or equal to 999999999.99.", new [] { "PaymentValue" });
            }

            // PaymentValue (decimal) minimum
            if(this.PaymentValue < -999999999m)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PaymentValue, must be a value greater than or equal to -999999999.", new [] { "PaymentValue" });
            }

            yield break;
        }
    }
}
