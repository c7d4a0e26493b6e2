using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// What an exchange with a pension provider's web service is for.
    /// </summary>
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "AeWebServiceThreadType")]
    [DataContract]
    public enum AeWebServiceThreadType
    {
        [EnumMember] EnrolmentSubmission = 0,
        [EnumMember] ContributionsSubmission = 1,
        [EnumMember] GetCurrentSetupDetails = 2,
    }
}
