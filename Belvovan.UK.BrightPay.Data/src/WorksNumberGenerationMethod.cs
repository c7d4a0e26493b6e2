/*
 * Defines the two ways works numbers can be generated, exposed to Entity Framework and data
 * contract serialization.
 */
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Belvovan.UK.BrightPay.Data
{
    [EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "WorksNumberGenerationMethod")]
    [DataContract]
    public enum WorksNumberGenerationMethod
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no member.
        /// </summary>
        [EnumMember()]
        [Description("Auto incrementing numbers")]
        IncrementingNumber = 1,
        [EnumMember()]
        [Description("Random characters")]
        RandomCharacters = 2
    }
}
