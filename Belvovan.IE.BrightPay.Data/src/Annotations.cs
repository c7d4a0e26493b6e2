/*
 * Defines the fixed value sets used across the payroll data layer: tax, PRSI and USC statuses, pay
 * and payment methods, report column settings, submission and RPN states, and a set of period type
 * ID constants. Most enums carry an EdmEnumType attribute that binds them to an enum type in the
 * BrightPayModel conceptual model. They also carry DataContract and EnumMember attributes so
 * DataContractSerializer can write them, and Description attributes holding display text. For the
 * model-bound enums the explicit numbers are the stored values, so renumbering changes the meaning
 * of existing data, while renaming a member changes its serialized form.
 */
using System;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Binds this enum to the PayeStatus enum type in the BrightPayModel conceptual model, so the
    /// numeric values below are what the model reads and writes and must not be renumbered once
    /// data exists.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "PayeStatus")]
    [System.Runtime.Serialization.DataContract]
    public enum PayeStatus
    {
        /// <summary>
        /// Numbering starts at 1, so default(PayeStatus), which is 0, names no member and an unset
        /// field reads as an undefined value rather than as Ordinary.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("No exclusion order")]
        Ordinary = 1,
        /// <summary>
        /// Description text is what a display reads through reflection, while the member name is
        /// what DataContractSerializer writes, since data contract enums serialize by name.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Exclusion order (without A1)")]
        ExclusionOrder = 2,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Exclusion order (with A1)")]
        ExclusionOrderWithA1 = 3,
    }

    /// <summary>
    /// As with the other model-bound enums, only members marked EnumMember take part in data
    /// contract serialization, and serializing an unmarked value fails.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "PaymentCalculationMethod")]
    [System.Runtime.Serialization.DataContract]
    public enum PaymentCalculationMethod
    {
        /// <summary>
        /// Periodly's description covers both a per-period rate and an annual salary; the enum has
        /// no separate member for salary.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Based on a periodly rate / annual salary")]
        Periodly = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Based on a daily rate")]
        Daily = 2,
        /// <summary>
        /// Hourly is 3; a new calculation method needs a new number, because reusing one would
        /// change how stored rows are read.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Based on an hourly rate")]
        Hourly = 3,
    }

    /// <summary>
    /// Cash is 1 through CreditTransfer 3 with no zero member, so Enum.IsDefined returns false for
    /// 0.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "PaymentMethod")]
    [System.Runtime.Serialization.DataContract]
    public enum PaymentMethod
    {
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Cash")]
        Cash = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Cheque")]
        Cheque = 2,
        /// <summary>
        /// CreditTransfer is the highest value, 3; a method appended after it leaves the existing
        /// stored numbers unchanged.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Credit transfer")]
        CreditTransfer = 3,
    }

    /// <summary>
    /// A single member, so any other number read back lies outside the enum's defined set.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "PaymentServiceProvider")]
    [System.Runtime.Serialization.DataContract]
    public enum PaymentServiceProvider
    {
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Modulr")]
        Modulr = 1,
    }

    /// <summary>
    /// Member names and descriptions differ here: Open shows as Opened and Close as Finalised, so
    /// text shown to users comes from the Description, not the name.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "PayslipStateChangeType")]
    [System.Runtime.Serialization.DataContract]
    public enum PayslipStateChangeType
    {
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Opened")]
        Open = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Finalised")]
        Close = 2,
    }

    /// <summary>
    /// Four scheme kinds numbered 1 to 4 in declaration order; the descriptions spell the acronyms
    /// in capitals while the names use Pascal case.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "PensionSchemeType")]
    [System.Runtime.Serialization.DataContract]
    public enum PensionSchemeType
    {
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("RBS")]
        Rbs = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("PRSA")]
        Prsa = 2,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("RAC")]
        Rac = 3,
        /// <summary>
        /// Pepp is the highest value, 4, so a scheme appended after it keeps the existing numbers
        /// intact.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("PEPP")]
        Pepp = 4,
    }


    /// <summary>
    /// Period type basis (weekly or monthly).
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "PeriodTypeBasis")]
    [System.Runtime.Serialization.DataContract]
    public enum PeriodTypeBasis
    {
        /// <summary>
        /// Weekly is 1 and Monthly 2; default(PeriodTypeBasis) is 0, which is not a member.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Weekly")]
        Weekly = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Monthly")]
        Monthly = 2,
    }

    /// <summary>
    /// Period type IDs.
    /// </summary>
    public static class PeriodTypeId
    {
        /// <summary>
        /// These are plain long constants, not an enum. As const fields they are copied into every
        /// assembly that uses them, and such an assembly must be rebuilt for a changed value to
        /// reach it.
        /// </summary>
        public const long Week = 1;
        public const long Fortnight = 2;
        public const long FourWeek = 3;
        public const long EightWeek = 4;
        /// <summary>
        /// Month is 5 here but 2 in TaxPeriodTypeId, so the two numberings cannot be cast into each
        /// other: 5 cast to TaxPeriodTypeId is not a defined member.
        /// </summary>
        public const long Month = 5;
        public const long BiMonth = 6;
        public const long Quarter = 7;
        /// <summary>
        /// SixMonth, 8, is the last ID; the values run 1 to 8 without gaps, from the shortest
        /// period to the longest.
        /// </summary>
        public const long SixMonth = 8;
    }

    /// <summary>
    /// Ordinary, 1, means not exempt; each of the other members, 2 to 8, names a ground for PRSI
    /// exemption according to its description.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "PrsiStatus")]
    [System.Runtime.Serialization.DataContract]
    public enum PrsiStatus
    {
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Not exempt from PRSI")]
        Ordinary = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("A1 Portable Document from EU Member State")]
        A1PortableDocument = 2,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Certificate of coverage under Social Security Bilateral Agreement")]
        CertificateOfCoverage = 3,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Other notification of exemption for posted workers")]
        PostedWorkerOtherNotification = 4,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Employment of certain family members")]
        FamilyMember = 5,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Under 16 years of age")]
        Under16 = 6,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Employment on certain social welfare schemes")]
        SocialWelfareScheme = 7,
        /// <summary>
        /// Other is the catch-all exemption for grounds not listed above it.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Exempt for other reason")]
        Other = 8,
    }

    /// <summary>
    /// Values are neither contiguous nor in declaration order: 2 and 6 are unused, and CoiMinister
    /// (16) is declared before SelfEmployed (14). Enum.GetValues sorts by value, so it lists
    /// CoiMinister after SelfEmployedAtStatePensionAge (15), not where it is declared.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "PrsiType")]
    [System.Runtime.Serialization.DataContract]
    public enum PrsiType
    {
        /// <summary>
        /// Each description lists the PRSI classes a member covers; several members share a
        /// description, so a description alone cannot be mapped back to one member.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Class J0/A0/AX/AL/A1")]
        Employee = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Class A8/A9")]
        CommunityEmploymentParticipant = 3,
        /// <summary>
        /// EmployeeInSubsidiaryEmployment and EmployeeAtStatePensionAge both show as Class J0/J1,
        /// so any lookup from displayed text must also carry the numeric value.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Class J0/J1")]
        EmployeeInSubsidiaryEmployment = 4,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Class J0/J1")]
        EmployeeAtStatePensionAge = 5,
        /// <summary>
        /// EmployerUnder16, EmployeeWithOccupationalPension and SelfEmployedAtStatePensionAge all
        /// describe themselves as Class M.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Class M")]
        EmployerUnder16 = 7,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Class M")]
        EmployeeWithOccupationalPension = 8,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Class M/K1")]
        OfficeHolder = 9,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Class B")]
        PublicSectorClassB = 10,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Class C")]
        PublicSectorClassC = 11,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Class D")]
        PublicSectorClassD = 12,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Class H")]
        PublicSectorClassH = 13,
        /// <summary>
        /// CoiMinister takes 16 even though it is declared here; its value, not its position, is
        /// what gets stored and compared.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Class E")]
        CoiMinister = 16,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Class S")]
        SelfEmployed = 14,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Class M")]
        SelfEmployedAtStatePensionAge = 15,
        /// <summary>
        /// Covid19Standard (17) and Covid19Jobseeker (18) are the two highest values, described as
        /// EWSS and TWSS.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("COVID-19 EWSS")]
        Covid19Standard = 17,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("COVID-19 TWSS")]
        Covid19Jobseeker = 18,
    }

    /// <summary>
    /// Carries no attributes, so it is not bound to the BrightPayModel conceptual model; its
    /// members get the implicit values 0, 1 and 2.
    /// </summary>
    public enum PsrPayslipAssociationFieldHandling
    {
        /// <summary>
        /// Auto is 0, so it is the value a field of this type holds before it is set.
        /// </summary>
        Auto,
        ForceInclude,
        /// <summary>
        /// ForceExclude is 2 only by position; reordering these members would renumber them, since
        /// none has an explicit value.
        /// </summary>
        ForceExclude,
    }

    /// <summary>
    /// Implicitly numbered: Auto is 0 and the default, and Override is 1.
    /// </summary>
    public enum PsrPayslipAssociationLineItemIdHandling
    {
        Auto,
        Override
    }

    /// <summary>
    /// Numbered from 0, so NotSent is also the default value of a PsrStatus field.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "PsrStatus")]
    [System.Runtime.Serialization.DataContract]
    public enum PsrStatus
    {
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("NotSent")]
        NotSent = 0,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Rejected")]
        Rejected = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Accepted")]
        Accepted = 2,
        /// <summary>
        /// CorrectionNotSent, 3, is numbered above Accepted, so a numeric test such as status &gt;=
        /// Accepted also matches it.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("CorrectionNotSent")]
        CorrectionNotSent = 3,
    }

    /// <summary>
    /// Repetition method for pay or deduction run every pay period.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "RepetitionMethod")]
    [System.Runtime.Serialization.DataContract]
    public enum RepetitionMethod
    {
        /// <summary>
        /// ThisPeriodOnly is 1 and no member is 0, so an unset RepetitionMethod is undefined.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Applicable to this period only")]
        ThisPeriodOnly = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Repeat until manually removed")]
        RepeatUntilManuallyRemoved = 2,
        /// <summary>
        /// The description ends in a colon, so it reads as a label for a date shown after it.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Repeat up to date:")]
        RepeatUntilDate = 3,
    }

    /// <summary>
    /// A category of report column.
    /// </summary>
    public enum ReportColumnCategory
    {
        /// <summary>
        /// Employment-related (e.g. PPSN, Works Number etc).
        /// </summary>
        Employment = 1,

        /// <summary>
        /// Related for the pay period (e.g. Basic Pay, PAYE etc).
        /// </summary>
        PeriodAmount = 2,

        /// <summary>
        /// Year to date amounts (e.g. Previous Taxable Pay etc).
        /// </summary>
        YearToDate = 3,

        /// <summary>
        /// Employer related item (e.g. Employer's PRSI).
        /// </summary>
        EmployerItem = 4,
    }

    /// <summary>
    /// Member names match the System type names Boolean, Int32, Double, Decimal, String and
    /// DateTime, and each description repeats its name.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "ReportColumnDataType")]
    [System.Runtime.Serialization.DataContract]
    public enum ReportColumnDataType
    {
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Boolean")]
        Boolean = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Int32")]
        Int32 = 2,
        /// <summary>
        /// Double (3) and Decimal (4) are separate members, so binary and decimal floating-point
        /// columns are recorded as distinct types.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Double")]
        Double = 3,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Decimal")]
        Decimal = 4,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("String")]
        String = 5,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("DateTime")]
        DateTime = 6,
    }

    /// <summary>
    /// Not model-bound; Normal is 0 and so the default record type, and Group (1) and Aggregate (2)
    /// are set explicitly.
    /// </summary>
    public enum ReportDataRecordType
    {
        Normal = 0,
        Group = 1,
        Aggregate = 2
    }

    /// <summary>
    /// A single member, Department = 0, so the default value of ReportGroupBy is Department.
    /// </summary>
    public enum ReportGroupBy
    {
        Department = 0
    }

    /// <summary>
    /// Whether the report should only include items or departments (or both).
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "ReportShowResultsFor")]
    [System.Runtime.Serialization.DataContract]
    public enum ReportShowResultsFor
    {
        /// <summary>
        /// Items is 1, Departments 2 and Both 3; Both equals Items | Departments numerically,
        /// although the enum carries no Flags attribute.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Items")]
        Items = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description( "Departments")]
        Departments = 2,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Both")]
        Both = 3,
    }

    /// <summary>
    /// Net pay or cost to employer.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "ReverseCalculationTarget")]
    [System.Runtime.Serialization.DataContract]
    public enum ReverseCalculationTarget
    {
        /// <summary>
        /// Numbered from 0, so NetPay is the default target when none is set.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Net pay")]
        NetPay = 0,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Take home pay")]
        TakeHomePay = 1,
        /// <summary>
        /// CostToEmployer is 2; all three targets are stored by number.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Cost to employer")]
        CostToEmployer = 2,
    }

    /// <summary>
    /// ROS Environment.
    /// </summary>
    public enum RosEnvironment
    {
        /// <summary>
        /// Only Description attributes here, and the enum is not bound to the BrightPayModel model.
        /// Live is 0, so an uninitialised RosEnvironment selects the live environment.
        /// </summary>
        [System.ComponentModel.Description("ROS Live environment")]
        Live = 0,
        /// <summary>
        /// Pit and PitPreviousYear both name the PIT environment; according to their descriptions
        /// they differ only in which tax year is used.
        /// </summary>
        [System.ComponentModel.Description("ROS Public Interface Testing (PIT) environment - Current tax year")]
        Pit = 1,
        [System.ComponentModel.Description("ROS Public Interface Testing (PIT) environment - Emulate previous tax year")]
        PitPreviousYear = 2,
        /// <summary>
        /// Simulator is 3, the highest value.
        /// </summary>
        [System.ComponentModel.Description("ROS Simulator")]
        Simulator = 3,
    }
    
    /// <summary>
    /// NotSent is 0 and therefore the default; Pending (1) lies between NotSent and Completed (2).
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "RosStatus")]
    [System.Runtime.Serialization.DataContract]
    public enum RosStatus
    {
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("NotSent")]
        NotSent = 0,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Pending")]
        Pending = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Completed")]
        Completed = 2,
    }

    /// <summary>
    /// No explicit values, so Idle is 0 and Accepted 5 by position, and inserting a member shifts
    /// every value after it.
    /// </summary>
    public enum RosSubmissionStatus
    {
        Idle,
        Populating,
        Sending,
        /// <summary>
        /// Rejected and CommunicationError are separate failure states, numbered 3 and 4.
        /// </summary>
        Rejected,
        CommunicationError,
        Accepted
    }
    
    /// <summary>
    /// Details to be received from Revenue's Revenue Payroll Notification (RPN) service
    /// as previous employment data.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "RpnField")]
    [System.Runtime.Serialization.DataContract]
    public enum RpnField
    {
        /// <summary>
        /// Values run 0 to 20 without gaps. NewEmployee is 0 and so the default, and its
        /// description says all details were downloaded rather than naming a single field.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("All details downloaded")]
        NewEmployee = 0,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("PPS Number")]
        PpsNumber = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Employment ID")]
        EmploymentID = 2,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Employer reference")]
        EmployerReference = 3,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Tax calculation basis")]
        CalculationBasis = 4,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("PAYE exclusion order")]
        HasPayeExclusionOrder = 5,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Tax marginal rate relief")]
        HasPayeMarginalRateRelief = 6,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Annual tax credit")]
        AnnualPayeCredit = 7,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Annual tax cut-off point")]
        AnnualPayeCutOffPoint = 8,
        /// <summary>
        /// The descriptions name each field in user terms; for example, IsExemptFromUsc shows as
        /// USC exemption.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("USC exemption")]
        IsExemptFromUsc = 9,
        /// <summary>
        /// The three USC cut-off points are separate members, 10, 11 and 12, one for each cut-off
        /// point.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Annual USC cut-off point 1")]
        AnnualUscCutOffPoint1 = 10,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Annual USC cut-off point 2")]
        AnnualUscCutOffPoint2 = 11,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Annual USC cut-off point 3")]
        AnnualUscCutOffPoint3 = 12,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("PRSI exemption")]
        IsExemptFromPrsi = 13,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("PRSI class")]
        PrsiClass = 14,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Annual LPT")]
        AnnualLpt = 15,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Is in receipt of early state pension")]
        IsEarlyStatePension = 16,
        /// <summary>
        /// Members 17 to 20 cover previous-employment totals: taxable pay, tax, USC-able pay and
        /// USC.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Taxable pay in previous employment(s)")]
        PreviousEmploymentPayeablePay = 17,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Tax in previous employment(s)")]
        PreviousEmploymentPaye = 18,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("USC-able pay in previous employment(s)")]
        PreviousEmploymentUscablePay = 19,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("USC in previous employment(s)")]
        PreviousEmploymentUsc = 20,
    }

    /// <summary>
    /// Pending is 0 and so the default, while NotSet is 5, so an uninitialised RpnStatus reads as
    /// Pending, not NotSet.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "RpnStatus")]
    [System.Runtime.Serialization.DataContract]
    public enum RpnStatus
    {
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Pending")]
        Pending = 0,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("NotRetrieved")]
        NotRetrieved = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("NotMatched")]
        NotMatched = 2,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Matched")]
        Matched = 3,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Ignored")]
        Ignored = 4,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("NotSet")]
        NotSet = 5,
    }

    /// <summary>
    /// Week 1, Month 2, Year 3: a numbering separate from the PeriodTypeId constants, where 2 means
    /// Fortnight.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "TaxPeriodTypeId")]
    [System.Runtime.Serialization.DataContract]
    public enum TaxPeriodTypeId
    {
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Week")]
        Week = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Month")]
        Month = 2,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Year")]
        Year = 3,
    }


    /// <summary>
    /// Top-up method.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "TopUpMethod")]
    [System.Runtime.Serialization.DataContract]
    public enum TopUpMethod
    {
        /// <summary>
        /// None is 1, not 0, so default(TopUpMethod) is undefined rather than None.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Do not top-up")]
        None = 1,
        /// <summary>
        /// The descriptions of FixedAmount and GrossPay end mid-phrase, as in By a fixed amount of,
        /// so they read as labels for an amount given with them.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("By a fixed amount of")]
        FixedAmount = 2,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("To achieve gross earnings of")]
        GrossPay = 3,
    }


    /// <summary>
    /// Two members, Ordinary 1 and Exempt 2, so 0 is not defined.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "UscStatus")]
    [System.Runtime.Serialization.DataContract]
    public enum UscStatus
    {
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Not exempt from USC")]
        Ordinary = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Exempt from USC")]
        Exempt = 2,
    }

    /// <summary>
    /// A1 is 0 and so the default, meaning an unset category reads as zero emission.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "VehicleCategory")]
    [System.Runtime.Serialization.DataContract]
    public enum VehicleCategory
    {
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("A1: Zero emission")]
        A1 = 0,
        /// <summary>
        /// The bands in the descriptions are in g/km and follow on without gaps: A is 1 to 59, B 60
        /// to 99, C 100 to 139, D 140 to 179 and E 180 and above. For example, 120 g/km falls in C,
        /// value 3.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("A: 1g/km to 59g/km")]
        A = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("B: 60g/km to 99g/km")]
        B = 2,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("C: 100g/km to 139g/km")]
        C = 3,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("D: 140g/km to 179g/km")]
        D = 4,
        /// <summary>
        /// E is open-ended, covering every emission level from 180 g/km up.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("E: 180g/km or higher")]
        E = 5,
    }

    /// <summary>
    /// Method of generating a value for the Works Number field.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumType(NamespaceName = "BrightPayModel", Name = "WorksNumberGenerationMethod")]
    [System.Runtime.Serialization.DataContract]
    public enum WorksNumberGenerationMethod
    {
        /// <summary>
        /// IncrementingNumber is 1 and RandomCharacters 2; the model stores these numbers.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Auto incrementing numbers")]
        IncrementingNumber = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Random characters")]
        RandomCharacters = 2,
    }
}
