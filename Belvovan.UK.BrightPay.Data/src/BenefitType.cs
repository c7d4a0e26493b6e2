using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The kinds of benefit in kind, in the order of the P11D's sections (A to N), then the
    /// business travel allowance and mobile phones.
    /// </summary>
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "BenefitType")]
    [DataContract]
    public enum BenefitType
    {
        [EnumMember, Description("Assets transferred")]
        AssetsTransferred = 1,

        [EnumMember, Description("Payments made on behalf of employee")]
        PaymentsOnBehalf = 2,

        [EnumMember, Description("Tax on notional payments not borne by employee")]
        UnborneTax = 3,

        [EnumMember, Description("Vouchers and credit cards")]
        Vouchers = 4,

        [EnumMember, Description("Living accommodation")]
        Accommodation = 5,

        [EnumMember, Description("Mileage allowance and passenger payments")]
        MileageAllowance = 6,

        [EnumMember, Description("Cars and car fuel")]
        Car = 7,

        [EnumMember, Description("Vans and van fuel")]
        Van = 8,

        [EnumMember, Description("Interest-free and low interest loans")]
        Loan = 9,

        [EnumMember, Description("Private medical treatment or insurance")]
        Medical = 10,

        [EnumMember, Description("Qualifying relocation expenses")]
        QualifyingRelocationExpenses = 11,

        [EnumMember, Description("Services supplied")]
        Services = 12,

        [EnumMember, Description("Assets placed at the employee's disposal")]
        AssetsAtEmployeeDisposal = 13,

        [EnumMember, Description("Other items (Class 1A)")]
        OtherItemsClass1A = 14,

        [EnumMember, Description("Other items (non-Class 1A)")]
        OtherItemsNonClass1A = 15,

        [EnumMember, Description("Income tax paid but not deducted from director")]
        DirectorsTax = 16,

        [EnumMember, Description("Travelling and subsistence")]
        TravellingAndSubsistence = 17,

        [EnumMember, Description("Entertainment")]
        Entertainment = 18,

        [EnumMember, Description("Home telephone")]
        HomeTelephone = 19,

        [EnumMember, Description("Non-qualifying relocation expenses")]
        NonQualifyingRelocationExpenses = 20,

        [EnumMember, Description("Other expenses")]
        OtherExpenses = 21,

        [EnumMember, Description("Business travel allowance")]
        BusinessTravelAllowance = 22,

        [EnumMember, Description("Mobile phone")]
        MobilePhone = 23
    }

    /// <summary>
    /// Whether a benefit is given once or in every period.
    /// </summary>
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "PayItemRepetition")]
    [DataContract]
    public enum PayItemRepetition
    {
        [EnumMember, Description("One time")]
        OneTime = 0,

        [EnumMember, Description("Every period")]
        Recurring = 1
    }
}
