/*
 * Says whether a contribution is a fixed euro amount or a percentage, mapped as an EDM enum for
 * Entity Framework.
 */
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.IE.BrightPay.Data
{
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "ContributionType")]
    [DataContract]
    public enum ContributionType
    {
        /// <summary>
        /// Explicit values start at 1, so 0 names no member; each Description holds its unit
        /// symbol.
        /// </summary>
        [EnumMember]
        [Description("€")]
        Amount = 1,

        [EnumMember]
        [Description("%")]
        Percentage = 2
    }
}
