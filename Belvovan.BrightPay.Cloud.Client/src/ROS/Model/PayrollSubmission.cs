using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Belvovan.ROS.Model
{
    /// <summary>
    /// This type has no parameterless constructor, so Newtonsoft.Json builds it through the public
    /// constructor. Both lists are optional, and a null list is left out of the JSON.
    /// </summary>
    [DataContract]
    public class PayrollSubmission : IEquatable<PayrollSubmission>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PayrollSubmission" /> class.
        /// </summary>
        /// <param name="payslips">payslips.</param>
        /// <param name="lineItemIDsToDelete">lineItemIDsToDelete.</param>
        public PayrollSubmission(List<Payslip> payslips = null, List<LineItemID> lineItemIDsToDelete = null)
        {
            // The lists are kept by reference, not copied, so later changes the caller makes to
            // them show up in this object.
            this.Payslips = payslips;
            this.LineItemIDsToDelete = lineItemIDsToDelete;
        }
        
        /// <summary>
        /// Gets or Sets Payslips
        /// </summary>
        [DataMember(Name="payslips", EmitDefaultValue=false)]
        public List<Payslip> Payslips { get; set; }

        /// <summary>
        /// Gets or Sets LineItemIDsToDelete
        /// </summary>
        [DataMember(Name="lineItemIDsToDelete", EmitDefaultValue=false)]
        public List<LineItemID> LineItemIDsToDelete { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class PayrollSubmission {\n");
            // Appending a List writes its type name rather than its items; ToJson shows the
            // contents.
            sb.Append("  Payslips: ").Append(Payslips).Append("\n");
            sb.Append("  LineItemIDsToDelete: ").Append(LineItemIDsToDelete).Append("\n");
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
            return this.Equals(input as PayrollSubmission);
        }

        /// <summary>
        /// Returns true if PayrollSubmission instances are equal
        /// </summary>
        /// <param name="input">Instance of PayrollSubmission to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PayrollSubmission input)
        {
            if (input == null)
                return false;

            // SequenceEqual compares item by item in order, so the same payslips in a different
            // order are unequal. Two empty lists are equal.
            return 
                (
                    this.Payslips == input.Payslips ||
                    this.Payslips != null && input.Payslips != null &&
                    this.Payslips.SequenceEqual(input.Payslips)
                ) && 
                (
                    this.LineItemIDsToDelete == input.LineItemIDsToDelete ||
                    this.LineItemIDsToDelete != null && input.LineItemIDsToDelete != null &&
                    this.LineItemIDsToDelete.SequenceEqual(input.LineItemIDsToDelete)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            int hashCode = 41;
            if (this.Payslips != null)
                hashCode = hashCode * 59 + ListHash.Of(this.Payslips);
            if (this.LineItemIDsToDelete != null)
                hashCode = hashCode * 59 + ListHash.Of(this.LineItemIDsToDelete);
            return hashCode;
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are checked here, and the payslips and line items in the lists are not
            // validated by this method.
            yield break;
        }
    }
}
