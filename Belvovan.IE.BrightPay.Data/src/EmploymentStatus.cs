/*
 * How an employment relates to the employee's other employments in the tax year, as a
 * model-mapped, serializable enum.
 */
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
namespace Belvovan.IE.BrightPay.Data
{
    [DataContract][EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "EmploymentStatus")]
    public enum EmploymentStatus
    {
        [EnumMember][Description("This is the employee's first or only employment with you in the tax year.")]
        OnlyEmploymentInYear = 1,
        [EnumMember][Description("This is an additional employment or recommencement in the tax year.")]
        AdditionalEmploymentInYear = 2,
        /// <summary>
        /// Unlike the two sentences before it, Other's Description reads as a prompt to enter the
        /// Employment ID by hand.
        /// </summary>
        [EnumMember][Description("I want to manually enter the 'Employment ID':")]
        Other = 3
    }
}
