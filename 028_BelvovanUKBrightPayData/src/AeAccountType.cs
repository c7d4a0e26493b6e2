using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The auto enrolment pension provider an account is held with (the members callers name).
    /// </summary>
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "AeAccountType")]
    [DataContract]
    public enum AeAccountType
    {
        [EnumMember]
        [Description("NEST")]
        NestAe = 0,

        [EnumMember]
        [Description("Smart Pension")]
        AeEmployment = 1,
    }

    /// <summary>
    /// How enrolments and contributions reach the provider: a CSV file the user uploads, the provider's API or its web service.
    /// </summary>
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "AeAccountSubmissionMethod")]
    [DataContract]
    public enum AeAccountSubmissionMethod
    {
        [EnumMember]
        [Description("CSV file")]
        Csv = 0,

        [EnumMember]
        [Description("API")]
        Api = 1,

        [EnumMember]
        [Description("Web service")]
        WebService = 2,
    }
}
