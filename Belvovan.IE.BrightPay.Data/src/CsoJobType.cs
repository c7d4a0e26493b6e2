/*
 * Job categories for an employee, mapped into the Entity Framework model and serializable by data
 * contract, with display texts from Description.
 */
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
namespace Belvovan.IE.BrightPay.Data
{
    [DataContract][EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "CsoJobType")]
    public enum CsoJobType
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 names no member. IPayslipOrEmployee holds
        /// this type as nullable.
        /// </summary>
        [EnumMember][Description("Full-time")]
        FullTime = 1,
        [EnumMember][Description("Part-time")]
        PartTime = 2,
        [EnumMember][Description("Trainee/Apprentice")]
        TraineeOrApprentice = 3,
        [EnumMember][Description("Other")]
        Other = 4
    }
}
