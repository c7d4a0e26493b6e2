using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.IE.BrightPay.Data
{
    // Model enums read by the entities and declared nowhere else. Numbers follow the matching *Id classes
    // (CalculationBasisId, AnnualLeaveEntitlementCalculationMethodId, AccommodationBenefitBasisId) where one exists.

    [DataContract][EdmEnumType(NamespaceName = "BrightPayModel", Name = "CalculationBasis")]
    public enum CalculationBasis
    {
        [EnumMember][Description("Cumulative")]
        Cumulative = 1,
        [EnumMember][Description("Week 1")]
        WeekOne = 2,
        [EnumMember][Description("Emergency")]
        Emergency = 3,
        [EnumMember][Description("Previous year")]
        PreviousYear = 4,
        [EnumMember][Description("Current year")]
        CurrentYear = 5,
    }

    [DataContract][EdmEnumType(NamespaceName = "BrightPayModel", Name = "AscCalculationMethod")]
    public enum AscCalculationMethod
    {
        [EnumMember][Description("Not applicable")]
        NotApplicable = 0,
        [EnumMember][Description("Use pre-2013 SAT scheme")]
        Pre2013SatScheme = 1,
        [EnumMember][Description("Use pre-2013 FAT scheme")]
        Pre2013FatScheme = 2,
        [EnumMember][Description("Use SPS scheme")]
        SpsScheme = 3,
    }

    [DataContract][EdmEnumType(NamespaceName = "BrightPayModel", Name = "AnnualLeaveEntitlementCalculationMethod")]
    public enum AnnualLeaveEntitlementCalculationMethod
    {
        [EnumMember][Description("Number of days per year")]
        NumberOfDaysPerYear = 1,
        [EnumMember][Description("Number of days per month")]
        NumberOfDaysPerMonth = 2,
        [EnumMember][Description("8% of hours worked")]
        EightPercentOfHoursWorked = 3,
        [EnumMember][Description("8% of hours worked (in hours)")]
        EightPercentOfHoursWorkedByHour = 4,
    }

    [DataContract][EdmEnumType(NamespaceName = "BrightPayModel", Name = "AccommodationBenefitBasis")]
    public enum AccommodationBenefitBasis
    {
        [EnumMember][Description("Value of property")]
        ValueOfProperty = 1,
        [EnumMember][Description("Monthly rent")]
        MonthlyRent = 2,
    }

    [DataContract][EdmEnumType(NamespaceName = "BrightPayModel", Name = "AdditionSpecialType")]
    public enum AdditionSpecialType
    {
        [EnumMember]
        None = 0,
        [EnumMember][Description("Directors fees")]
        DirectorsFees = 1,
        [EnumMember][Description("Lump sum")]
        LumpSum = 2,
    }

    [DataContract][EdmEnumType(NamespaceName = "BrightPayModel", Name = "BenefitableItemSubmissionMethod")]
    public enum BenefitableItemSubmissionMethod
    {
        [EnumMember][Description("Payroll")]
        Payroll = 1,
        [EnumMember][Description("Transferred to BEX")]
        TransferredToBex = 2,
    }

    /// <summary>
    /// NotSent is 0, so a new zeroed value reads as not sent (as PsrStatus).
    /// </summary>
    [DataContract][EdmEnumType(NamespaceName = "BrightPayModel", Name = "AecsStatus")]
    public enum AecsStatus
    {
        [EnumMember]
        NotSent = 0,
        [EnumMember]
        Rejected = 1,
        [EnumMember]
        Accepted = 2,
        [EnumMember]
        CorrectionNotSent = 3,
    }

    public enum AecsPayslipAssociationFieldHandling
    {
        Auto,
        ForceInclude,
        SkipInclude,
    }

    /// <summary>
    /// Auto and SkipInclude use the derived line item id; Override takes the one given.
    /// </summary>
    public enum AecsPayslipAssociationLineItemIdHandling
    {
        Auto,
        Override,
        SkipInclude
    }

    /// <summary>
    /// Pending is 0 as RpnStatus; NotSet marks a payslip no AEPN lookup applies to.
    /// </summary>
    [DataContract][EdmEnumType(NamespaceName = "BrightPayModel", Name = "AepnStatus")]
    public enum AepnStatus
    {
        [EnumMember]
        Pending = 0,
        [EnumMember]
        NotRetrieved = 1,
        [EnumMember]
        NotMatched = 2,
        [EnumMember]
        Matched = 3,
        [EnumMember]
        Ignored = 4,
        [EnumMember]
        Excluded = 5,
        [EnumMember]
        NotSet = 6,
    }

    [DataContract][EdmEnumType(NamespaceName = "BrightPayModel", Name = "AepnField")]
    public enum AepnField
    {
        [Description("Status")]
        Status,
        [Description("Enrolment status")]
        EnrolmentStatus,
        [Description("Enrolment date")]
        EnrolmentDate,
        [Description("Employee contribution rate")]
        EmployeeContributionRate,
        [Description("Employer contribution rate")]
        EmployerContributionRate,
    }

    [DataContract][EdmEnumType(NamespaceName = "BrightPayModel", Name = "AeEnrolmentStatus")]
    public enum AeEnrolmentStatus
    {
        [EnumMember][Description("Not enrolled")]
        NotEnrolled = 0,
        [EnumMember][Description("Active")]
        Active = 1,
    }

    [DataContract][EdmEnumType(NamespaceName = "BrightPayModel", Name = "AnnualBenefitableItemType")]
    public enum AnnualBenefitableItemType
    {
        [EnumMember][Description("Other")]
        Other = 1,
        [EnumMember][Description("Medical insurance")]
        MedicalInsurance = 2,
    }

    /// <summary>
    /// The reason codes a pension contribution line can carry, as the service names them.
    /// </summary>
    public enum AecsPayReason
    {
        INPA,
        PAADJ,
        ROEED
    }

    /// <summary>
    /// Whether an auto-enrolment letter shows a detail (the employer name, the date) in its first or
    /// alternative place; Employer stores these as plain ints.
    /// </summary>
    public enum AeLetterDisplay
    {
        None = 0,
        Display = 1,
        DisplayAlt = 2
    }
}
