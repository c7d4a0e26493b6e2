using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The employee's gender as reported to HMRC (the GenderId of the data file).
    /// </summary>
    [DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "Gender")]
    public enum Gender
    {
        [EnumMember, Description("Male")]
        Male = 1,

        [EnumMember, Description("Female")]
        Female = 2
    }
}
