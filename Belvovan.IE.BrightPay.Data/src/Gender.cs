/*
 * Gender values for the model, starting at 1, so the default 0 is not a member.
 */
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
namespace Belvovan.IE.BrightPay.Data
{
    [DataContract][EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "Gender")]
    public enum Gender
    {
        [EnumMember][Description("Male")]
        Male = 1,
        [EnumMember][Description("Female")]
        Female = 2
    }
}
