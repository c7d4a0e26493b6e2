/*
 * Describes one employee's end-of-year record: name, address, birth date, sex, identifiers, five
 * required statutory payment amounts, any number of NICs entries and a required pay-and-tax block.
 * Nested parts start as new instances, and the scalar values are nullable, so any that are unset
 * stay null.
 */
using System;
using System.Collections.ObjectModel;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    public class P14 : Structure
    {
        [Node(Type = NodeType.Element, Name = "Name", IsRequired = true)]
        public Name Name = new Name();
        [Node(Type = NodeType.Element, Name = "Address")]
        public InternationalAddress Address = new InternationalAddress();
        /// <summary>
        /// The date format writes, for example, the 5th of March 1980 as 1980-03-05.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "DOB", StringFormat = "yyyy-MM-dd")]
        public DateTime? DateOfBirth;
        [Node(Type = NodeType.Element, Name = "Sex")]
        public GenderType? Sex;
        [Node(Type = NodeType.Element, Name = "NINO")]
        public string Nino;
        [Node(Type = NodeType.Element, Name = "WkNo")]
        public string WorksNumber;
        /// <summary>
        /// F02 is the standard fixed-point format with two decimals, so 12.5 becomes 12.50; the
        /// four amounts after this one use it too.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "SSP", StringFormat = "F02", IsRequired = true)]
        public decimal? Ssp;
        [Node(Type = NodeType.Element, Name = "SMP", StringFormat = "F02", IsRequired = true)]
        public decimal? Smp;
        [Node(Type = NodeType.Element, Name = "OSPP", StringFormat = "F02", IsRequired = true)]
        public decimal? Ospp;
        [Node(Type = NodeType.Element, Name = "ASPP", StringFormat = "F02", IsRequired = true)]
        public decimal? Aspp;
        [Node(Type = NodeType.Element, Name = "SAP", StringFormat = "F02", IsRequired = true)]
        public decimal? Sap;
        [Node(Type = NodeType.Element, Name = "NICs")]
        public Collection<NationalInsuranceContributions> NationalInsuranceContributionsCollection = new Collection<NationalInsuranceContributions>();
        [Node(Type = NodeType.Element, Name = "PayAndTax", IsRequired = true)]
        public PayAndTax PayAndTax = new PayAndTax();
    }
}
