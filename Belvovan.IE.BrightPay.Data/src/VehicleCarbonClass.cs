/*
 * Lists vehicle carbon classes A to G as an enum in the BrightPayModel entity model, with
 * data-contract serialization and descriptions matching each name.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;

namespace Belvovan.IE.BrightPay.Data
{
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "VehicleCarbonClass")]
    [DataContract]
    public enum VehicleCarbonClass
    {
        /// <summary>
        /// Values start at 1, so default(VehicleCarbonClass), which is 0, matches no named member.
        /// </summary>
        [EnumMember]
        [Description("A")]
        A = 1,
        [EnumMember]
        [Description("B")]
        B = 2,
        [EnumMember]
        [Description("C")]
        C = 3,
        [EnumMember]
        [Description("D")]
        D = 4,
        [EnumMember]
        [Description("E")]
        E = 5,
        [EnumMember]
        [Description("F")]
        F = 6,
        [EnumMember]
        [Description("G")]
        G = 7
    }
}
