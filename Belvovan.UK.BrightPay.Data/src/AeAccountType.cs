using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The auto enrolment pension provider an account is held with (the members callers name, and one for each provider whose file or web service the code writes).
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

        [EnumMember]
        [Description("NOW: Pensions")]
        NowPensions = 2,

        [EnumMember]
        [Description("The People's Pension")]
        PeoplesPension = 3,

        [EnumMember]
        [Description("Legal & General")]
        LegalAndGeneral = 4,

        [EnumMember]
        [Description("Royal London")]
        RoyalLondon = 5,

        [EnumMember]
        [Description("Options")]
        Options = 6,

        [EnumMember]
        [Description("Penfold")]
        Penfold = 7,

        [EnumMember]
        [Description("Salvus")]
        Salvus = 8,

        [EnumMember]
        [Description("Aviva")]
        Aviva = 9,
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
