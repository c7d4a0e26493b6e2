using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
namespace Belvovan.ROS.Model
{
    /// <summary>
    /// Period totals of the same four amounts as PayslipSummary, without line or employee
    /// identifiers. All four are required when constructed.
    /// </summary>
    [DataContract]
    public class PeriodSummary : IEquatable<PeriodSummary>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PeriodSummary" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected PeriodSummary()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PeriodSummary" /> class.
        /// </summary>
        public PeriodSummary(decimal? taxOnIncome = default(decimal?), decimal? prsi = default(decimal?), decimal? usc = default(decimal?), decimal? lpt = default(decimal?))
        {
            // to ensure "taxOnIncome" is required (not null)
            if (taxOnIncome == null)
            {
                // The first null argument in parameter order throws. An amount of 0 is accepted
                // and kept distinct from a missing one.
                throw new InvalidDataException("taxOnIncome is a required property for PeriodSummary and cannot be null");
            }
            else
            {
                this.TaxOnIncome = taxOnIncome;
            }

            // to ensure "prsi" is required (not null)
            if (prsi == null)
            {
                throw new InvalidDataException("prsi is a required property for PeriodSummary and cannot be null");
            }
            else
            {
                this.Prsi = prsi;
            }

            // to ensure "usc" is required (not null)
            if (usc == null)
            {
                throw new InvalidDataException("usc is a required property for PeriodSummary and cannot be null");
            }
            else
            {
                this.Usc = usc;
            }

            // to ensure "lpt" is required (not null)
            if (lpt == null)
            {
                throw new InvalidDataException("lpt is a required property for PeriodSummary and cannot be null");
            }
            else
            {
                // After construction every amount is non-null, but the public setters can still
                // assign null later.
                this.Lpt = lpt;
            }
        }
        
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
            var sb = new StringBuilder();
            sb.Append("class PeriodSummary {\n");
            sb.Append("  TaxOnIncome: ").Append(TaxOnIncome).Append("\n");
            sb.Append("  Prsi: ").Append(Prsi).Append("\n");
            sb.Append("  Usc: ").Append(Usc).Append("\n");
            // Values are formatted with the current culture, as in PayslipSummary.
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
            // Zero amounts are written to the JSON. Only nulls are omitted under
            // EmitDefaultValue=false.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as PeriodSummary);
        }

        /// <summary>
        /// Returns true if PeriodSummary instances are equal
        /// </summary>
        /// <param name="input">Instance of PeriodSummary to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PeriodSummary input)
        {
            if (input == null)
                return false;

            // Decimal value equality applies, so 10.0 and 10.00 count as the same total.
            return 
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
            // An amount set to null after construction drops its term entirely. If all four were
            // null the hash would be 41.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                if (this.TaxOnIncome != null)
                    hashCode = hashCode * 59 + this.TaxOnIncome.GetHashCode();
                if (this.Prsi != null)
                    hashCode = hashCode * 59 + this.Prsi.GetHashCode();
                if (this.Usc != null)
                    hashCode = hashCode * 59 + this.Usc.GetHashCode();
                if (this.Lpt != null)
                    hashCode = hashCode * 59 + this.Lpt.GetHashCode();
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
            // No property rules are declared, so validation yields an empty sequence for every
            // instance.
            yield break;
        }
    }

}
