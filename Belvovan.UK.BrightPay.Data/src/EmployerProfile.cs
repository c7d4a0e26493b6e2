using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// How the employer's file was set up (the importers name the profile they bring a file in with).
    /// </summary>
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "EmployerProfile")]
    [DataContract]
    public enum EmployerProfile
    {
        [EnumMember] Regular = 0,
        [EnumMember] Monthly = 1,
        [EnumMember] MonthlyScottish = 2,
        [EnumMember] AccountingOffice = 3,
        [EnumMember] SpecificPeriod = 4,
        [EnumMember] NewEmployer = 5,
        [EnumMember] PayrollProof = 6,
        [EnumMember] PayrollProofYearToDate = 7,
        [EnumMember] ClosedViaRolsRtiFile = 8,
        [EnumMember] Basic = 9,
        [EnumMember] Complete = 10,
        [EnumMember] UkPayrollStart = 11,
        [EnumMember] UkPayroll = 12,
    }
}
