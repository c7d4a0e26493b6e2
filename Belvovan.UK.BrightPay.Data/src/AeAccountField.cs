using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A pension provider's own field, given a value per payslip (AeAccountFieldValue.Field): the fields the submissions read.
    /// </summary>
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "AeAccountField")]
    [DataContract]
    public enum AeAccountField
    {
        [EnumMember] Nest_IncorrectReason = 1,
        [EnumMember] NowPensions_IsSalarySacrifice = 2,
        [EnumMember] NowPensions_PayCode = 3,
        [EnumMember] NowPensions_FallbackSchemeCode = 4,
        [EnumMember] PeoplesPension_IncorrectReason = 5,
        [EnumMember] PeoplesPension_InsurancePremium = 6,
        [EnumMember] PeoplesPension_OptOutPeriodStartDate = 7,
        [EnumMember] LegalAndGeneral_IncorrectReason = 8,
        [EnumMember] LegalAndGeneral_IncorrectReasonDate = 9,
        [EnumMember] Aviva_IsSalaryExchange = 10,
        [EnumMember] Penfold_IsSalarySacrifice = 11,
    }
}
