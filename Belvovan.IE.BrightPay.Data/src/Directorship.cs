/*
 * Director status of an employee as a model-mapped, serializable enum with display texts.
 */
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
namespace Belvovan.IE.BrightPay.Data
{
    [DataContract][EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "Directorship")]
    public enum Directorship
    {
        /// <summary>
        /// None is 0, the enum default, so an unset value reads as no directorship.
        /// </summary>
        [EnumMember][Description("None")]
        None,
        [EnumMember][Description("Proprietary")]
        Proprietary,
        [EnumMember][Description("Non-Proprietary")]
        NonProprietary
    }
}
