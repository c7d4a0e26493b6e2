using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Belvovan.ROS.Model
{
    /// <summary>
    /// Address
    /// </summary>
    [DataContract]
    public class Address :  IEquatable<Address>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Address" /> class.
        /// </summary>
        /// <param name="addressLines">addressLines.</param>
        /// <param name="county">county.</param>
        /// <param name="eircode">eircode.</param>
        /// <param name="countryCode">countryCode.</param>
        public Address(
            List<AddressLine> addressLines = default, 
            string county = default, 
            string eircode = default, 
            string countryCode = default
        )
        {
            // Lines are stored by reference, not copied, so later changes to the caller's list
            // show through this object.
            AddressLines = addressLines;
            County = county;
            Eircode = eircode;
            CountryCode = countryCode;
        }
        /// <summary>
        /// Gets or Sets AddressLines
        /// </summary>
        [DataMember(Name="addressLines", EmitDefaultValue=false)]
        public List<AddressLine> AddressLines { get; set; }
        /// <summary>
        /// Gets or Sets County
        /// </summary>
        [DataMember(Name="county", EmitDefaultValue=false)]
        public string County { get; set; }
        /// <summary>
        /// Gets or Sets Eircode
        /// </summary>
        [DataMember(Name="eircode", EmitDefaultValue=false)]
        public string Eircode { get; set; }
        /// <summary>
        /// Gets or Sets CountryCode
        /// </summary>
        [DataMember(Name="countryCode", EmitDefaultValue=false)]
        public string CountryCode { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Null members print as empty text after their label, since StringBuilder.Append skips
            // null. AddressLines goes through List.ToString, so it shows the list's type name
            // rather than its lines.
            var sb = new StringBuilder();
            sb.Append("class Address {\n");
            sb.Append("  AddressLines: ").Append(AddressLines).Append("\n");
            sb.Append("  County: ").Append(County).Append("\n");
            sb.Append("  Eircode: ").Append(Eircode).Append("\n");
            sb.Append("  CountryCode: ").Append(CountryCode).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft.Json honours the DataContract and DataMember names, so keys come out as
            // addressLines, county, eircode and countryCode. EmitDefaultValue=false leaves null
            // members out of the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any input that is not an Address, null included, becomes null through 'as' and so
            // compares unequal.
            return this.Equals(input as Address);
        }

        /// <summary>
        /// Returns true if Address instances are equal
        /// </summary>
        /// <param name="input">Instance of Address to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Address input)
        {
            if (input == null)
                return false;

            // A member matches when both sides are null or the same reference, or when the values
            // are equal. Lines compare element by element, in order, through AddressLine.Equals.
            // Strings compare ordinally and case-sensitively, so "d01" and "D01" differ.
            return 
                (
                    this.AddressLines == input.AddressLines ||
                    this.AddressLines != null && input.AddressLines != null &&
                    this.AddressLines.SequenceEqual(input.AddressLines)
                ) && 
                (
                    this.County == input.County ||
                    (this.County != null &&
                    this.County.Equals(input.County))
                ) && 
                (
                    this.Eircode == input.Eircode ||
                    (this.Eircode != null &&
                    this.Eircode.Equals(input.Eircode))
                ) && 
                (
                    this.CountryCode == input.CountryCode ||
                    (this.CountryCode != null &&
                    this.CountryCode.Equals(input.CountryCode))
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
                // Starts at 41 and folds in each non-null member as hash*59 + member hash. With
                // only County set the result is 41*59 + County's hash, that is 2419 + that hash.
                // Null members leave the running value untouched. unchecked lets the multiply wrap
                // instead of throwing in a checked build.
                int hashCode = 41;
                if (this.AddressLines != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.AddressLines);
                if (this.County != null)
                    hashCode = hashCode * 59 + this.County.GetHashCode();
                if (this.Eircode != null)
                    hashCode = hashCode * 59 + this.Eircode.GetHashCode();
                if (this.CountryCode != null)
                    hashCode = hashCode * 59 + this.CountryCode.GetHashCode();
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
            // County (string) maxLength
            if(this.County != null && this.County.Length > 35)
            {
                // Checks run lazily as the caller enumerates, and each is independent, so one
                // object can yield several results. County may be 0 to 35 characters; 36 or more
                // is reported. A null member skips its checks.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for County, length must be less than 35.", new [] { "County" });
            }

            // County (string) minLength
            if(this.County != null && this.County.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for County, length must be greater than 0.", new [] { "County" });
            }

            // Eircode (string) maxLength
            if(this.Eircode != null && this.Eircode.Length > 8)
            {
                // An Eircode passes both length checks only at 7 or 8 characters; 6 or 9 is
                // reported.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for Eircode, length must be less than 8.", new [] { "Eircode" });
            }

            // Eircode (string) minLength
            if(this.Eircode != null && this.Eircode.Length < 7)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for Eircode, length must be greater than 7.", new [] { "Eircode" });
            }

            // Eircode (string) pattern
            Regex regexEircode = new Regex(@"[A-Za-z0-9 ]*", RegexOptions.CultureInvariant);
            if (this.Eircode != null && false == regexEircode.Match(this.Eircode).Success)
            {
                // The Regex is built anew on each call, and its pattern text is added to the
                // message through Regex.ToString.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for Eircode, must match a pattern of " + regexEircode, new [] { "Eircode" });
            }

            // CountryCode (string) pattern
            Regex regexCountryCode = new Regex(@"[A-Za-z]{3}", RegexOptions.CultureInvariant);
            if (this.CountryCode != null && false == regexCountryCode.Match(this.CountryCode).Success)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for CountryCode, must match a pattern of " + regexCountryCode, new [] { "CountryCode" });
            }

            yield break;
        }

        
    }
}
