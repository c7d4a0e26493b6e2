/*
 * Chooses standard or custom qualifying earnings as the AE earnings basis, mapped into the
 * BrightPayModel Entity Framework model and serializable as a data contract.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    [EdmEnumType(NamespaceName="BrightPayModel", Name="AeEarningsBasis")]
    [DataContract]
    public enum AeEarningsBasis
    {
        [EnumMember]
        [Description("Standard qualifying earnings")]
        QualifyingEarnings = 1,
        /// <summary>
        /// Numbering starts at 1, so an unset value of 0 matches no member.
        /// </summary>
        [EnumMember]
        [Description("Custom qualifying earnings")]
        Other = 2,
    }
}
