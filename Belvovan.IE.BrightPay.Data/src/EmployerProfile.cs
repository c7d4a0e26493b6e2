/*
 * Where in the tax year an employer's payroll begins or resumes, as a model-mapped, serializable
 * enum with display texts.
 */
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
namespace Belvovan.IE.BrightPay.Data
{
    [DataContract][EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "EmployerProfile")]
    public enum EmployerProfile
    {
        /// <summary>
        /// Values start at 1, so 0, the default, is not a member.
        /// </summary>
        [EnumMember][Description("Starting at beginning of the tax year")]
        StartOfYear = 1,
        [EnumMember][Description("Starting partway in the tax year")]
        StartMidYear = 2,
        [EnumMember][Description("Continuing partway in the tax year")]
        ContinueMidYear = 3
    }
}
