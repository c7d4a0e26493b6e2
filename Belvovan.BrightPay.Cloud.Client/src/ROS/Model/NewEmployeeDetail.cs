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
using Belvovan.ROS.Client;

namespace Belvovan.ROS.Model
{
    /// <summary>
    /// NewEmployeeDetail
    /// </summary>
    [DataContract]
    public class NewEmployeeDetail :  IEquatable<NewEmployeeDetail>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NewEmployeeDetail" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected NewEmployeeDetail() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="NewEmployeeDetail" /> class.
        /// </summary>
        /// <param name="employeeID">employeeID (required).</param>
        /// <param name="name">name (required).</param>
        /// <param name="employmentStartDate">employmentStartDate.</param>
        public NewEmployeeDetail(RPNEmployeeID employeeID = default(RPNEmployeeID), RPNName name = default(RPNName), DateTime? employmentStartDate = default(DateTime?))
        {
            // to ensure "employeeID" is required (not null)
            if (employeeID == null)
            {
                // EmployeeID and Name are both required. The first null found throws, so a call
                // missing both reports only employeeID. Deserialized instances skip these checks.
                throw new InvalidDataException("employeeID is a required property for NewEmployeeDetail and cannot be null");
            }
            else
            {
                this.EmployeeID = employeeID;
            }
            // to ensure "name" is required (not null)
            if (name == null)
            {
                throw new InvalidDataException("name is a required property for NewEmployeeDetail and cannot be null");
            }
            else
            {
                this.Name = name;
            }
            // The start date is optional. Null is kept as is and, under EmitDefaultValue=false,
            // left out of the JSON.
            this.EmploymentStartDate = employmentStartDate;
        }
        
        /// <summary>
        /// Gets or Sets EmployeeID
        /// </summary>
        [DataMember(Name="employeeID", EmitDefaultValue=false)]
        public RPNEmployeeID EmployeeID { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public RPNName Name { get; set; }

        /// <summary>
        /// Gets or Sets EmploymentStartDate
        /// </summary>
        [DataMember(Name="employmentStartDate", EmitDefaultValue=false)]
        [JsonConverter(typeof(SwaggerDateConverter))]
        public DateTime? EmploymentStartDate { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class NewEmployeeDetail {\n");
            sb.Append("  EmployeeID: ").Append(EmployeeID).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            // Append boxes the date and calls DateTime.ToString, which uses the current culture,
            // so this text varies with machine settings.
            sb.Append("  EmploymentStartDate: ").Append(EmploymentStartDate).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // EmploymentStartDate is written through SwaggerDateConverter, as set on the property,
            // not the serializer's default date handling.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as NewEmployeeDetail);
        }

        /// <summary>
        /// Returns true if NewEmployeeDetail instances are equal
        /// </summary>
        /// <param name="input">Instance of NewEmployeeDetail to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(NewEmployeeDetail input)
        {
            if (input == null)
                return false;

            // EmployeeID and Name defer to their own Equals. Dates compare through lifted ==,
            // which for DateTime compares ticks and ignores Kind, so a UTC value and a local value
            // with the same ticks are equal.
            return 
                (
                    this.EmployeeID == input.EmployeeID ||
                    (this.EmployeeID != null &&
                    this.EmployeeID.Equals(input.EmployeeID))
                ) && 
                (
                    this.Name == input.Name ||
                    (this.Name != null &&
                    this.Name.Equals(input.Name))
                ) && 
                (
                    this.EmploymentStartDate == input.EmploymentStartDate ||
                    (this.EmploymentStartDate != null &&
                    this.EmploymentStartDate.Equals(input.EmploymentStartDate))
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
                // Folds in only the non-null members as hash*59 + member hash. An absent date
                // leaves the value from the first two members unchanged.
                int hashCode = 41;
                if (this.EmployeeID != null)
                    hashCode = hashCode * 59 + this.EmployeeID.GetHashCode();
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                if (this.EmploymentStartDate != null)
                    hashCode = hashCode * 59 + this.EmploymentStartDate.GetHashCode();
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
            // Yields nothing and does not reach into EmployeeID or Name. Any rules on those
            // members run only if they are validated on their own.
            yield break;
        }
    }
}
