/*
 * Models one payslip line item as a data object that is built in code, written to and read from
 * JSON, compared, hashed and validated. The public constructor stops at the first null among its
 * required arguments and fills the rest as given. The protected parameterless constructor marked
 * JsonConstructor is used by Newtonsoft.Json when reading JSON, so that path never runs those null
 * checks. Serialization honours the DataContract and DataMember attributes, StringEnumConverter
 * with EnumMember spellings, and SwaggerDateConverter for the date members. Equals and GetHashCode
 * combine every member, and Validate reports length, pattern and numeric-range breaches lazily as
 * ValidationResult items instead of throwing.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace Belvovan.ROS.Model
{
    /// <summary>
    /// Payslip
    /// </summary>
    [DataContract]
    public class Payslip : IEquatable<Payslip>, IValidatableObject
    {
        /// <summary>
        /// Defines Director
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum DirectorEnum
        {
            /// <summary>
            /// Enum Proprietary for value: PROPRIETARY
            /// </summary>
            [EnumMember(Value = "PROPRIETARY")]
            PROPRIETARY = 1,

            /// <summary>
            /// Enum Nonproprietary for value: NON_PROPRIETARY
            /// </summary>
            [EnumMember(Value = "NON_PROPRIETARY")]
            NONPROPRIETARY = 2

        }

        /// <summary>
        /// Gets or Sets Director
        /// </summary>
        [DataMember(Name="director", EmitDefaultValue=false)]
        public DirectorEnum? Director { get; set; }

        /// <summary>
        /// Defines PayFrequency
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum PayFrequencyEnum
        {
            /// <summary>
            /// Enum Weekly for value: WEEKLY
            /// </summary>
            [EnumMember(Value = "WEEKLY")]
            WEEKLY = 1,

            /// <summary>
            /// Enum Fortnightly for value: FORTNIGHTLY
            /// </summary>
            [EnumMember(Value = "FORTNIGHTLY")]
            FORTNIGHTLY = 2,

            /// <summary>
            /// Enum Monthly for value: MONTHLY
            /// </summary>
            [EnumMember(Value = "MONTHLY")]
            MONTHLY = 3,

            /// <summary>
            /// Enum FourWeekly for value: FOUR_WEEKLY
            /// </summary>
            [EnumMember(Value = "FOUR_WEEKLY")]
            FOURWEEKLY = 4,

            /// <summary>
            /// Enum TwiceMonthly for value: TWICE_MONTHLY
            /// </summary>
            [EnumMember(Value = "TWICE_MONTHLY")]
            TWICEMONTHLY = 5,

            /// <summary>
            /// Enum Quarterly for value: QUARTERLY
            /// </summary>
            [EnumMember(Value = "QUARTERLY")]
            QUARTERLY = 6,

            /// <summary>
            /// Enum Biannual for value: BI_ANNUAL
            /// </summary>
            [EnumMember(Value = "BI_ANNUAL")]
            BIANNUAL = 7,

            /// <summary>
            /// Enum WkbasedMonthly for value: WK_BASED_MONTHLY
            /// </summary>
            [EnumMember(Value = "WK_BASED_MONTHLY")]
            WKBASEDMONTHLY = 8,

            /// <summary>
            /// Enum Annual for value: ANNUAL
            /// </summary>
            [EnumMember(Value = "ANNUAL")]
            ANNUAL = 9,

            /// <summary>
            /// Enum Other for value: OTHER
            /// </summary>
            [EnumMember(Value = "OTHER")]
            OTHER = 10

        }

        /// <summary>
        /// Gets or Sets PayFrequency
        /// </summary>
        [DataMember(Name="payFrequency", EmitDefaultValue=false)]
        public PayFrequencyEnum PayFrequency { get; set; }

        /// <summary>
        /// Defines IncomeTaxCalculationBasis
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum IncomeTaxCalculationBasisEnum
        {
            /// <summary>
            /// Enum Cumulative for value: CUMULATIVE
            /// </summary>
            [EnumMember(Value = "CUMULATIVE")]
            CUMULATIVE = 1,

            /// <summary>
            /// Enum Week1 for value: WEEK_1
            /// </summary>
            [EnumMember(Value = "WEEK_1")]
            WEEK1 = 2,

            /// <summary>
            /// Enum Emergency for value: EMERGENCY
            /// </summary>
            [EnumMember(Value = "EMERGENCY")]
            EMERGENCY = 3

        }

        /// <summary>
        /// Gets or Sets IncomeTaxCalculationBasis
        /// </summary>
        [DataMember(Name="incomeTaxCalculationBasis", EmitDefaultValue=false)]
        public IncomeTaxCalculationBasisEnum? IncomeTaxCalculationBasis { get; set; }

        /// <summary>
        /// Defines PrsiExemptionReason
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum PrsiExemptionReasonEnum
        {
            /// <summary>
            /// Enum APORTABLEDOCUMENT for value: A_1_PORTABLE_DOCUMENT
            /// </summary>
            [EnumMember(Value = "A_1_PORTABLE_DOCUMENT")]
            A1PORTABLEDOCUMENT = 1,

            /// <summary>
            /// Enum CERTIFICATEOFCOVERAGE for value: CERTIFICATE_OF_COVERAGE
            /// </summary>
            [EnumMember(Value = "CERTIFICATE_OF_COVERAGE")]
            CERTIFICATEOFCOVERAGE = 2,

            /// <summary>
            /// Enum POSTEDWORKEROTHERNOTIFICATION for value: POSTED_WORKER_OTHER_NOTIFICATION
            /// </summary>
            [EnumMember(Value = "POSTED_WORKER_OTHER_NOTIFICATION")]
            POSTEDWORKEROTHERNOTIFICATION = 3,

            /// <summary>
            /// Enum FAMILYMEMBER for value: FAMILY_MEMBER
            /// </summary>
            [EnumMember(Value = "FAMILY_MEMBER")]
            FAMILYMEMBER = 4,

            /// <summary>
            /// Enum UNDER16 for value: UNDER_16
            /// </summary>
            [EnumMember(Value = "UNDER_16")]
            UNDER16 = 5,

            /// <summary>
            /// Enum SOCIALWELFARESCHEME for value: SOCIAL_WELFARE_SCHEME
            /// </summary>
            [EnumMember(Value = "SOCIAL_WELFARE_SCHEME")]
            SOCIALWELFARESCHEME = 6,

            /// <summary>
            /// Enum Other for value: OTHER
            /// </summary>
            [EnumMember(Value = "OTHER")]
            OTHER = 7

        }

        /// <summary>
        /// Gets or Sets PrsiExemptionReason
        /// </summary>
        [DataMember(Name="prsiExemptionReason", EmitDefaultValue=false)]
        public PrsiExemptionReasonEnum? PrsiExemptionReason { get; set; }

        /// <summary>
        /// Defines UscStatus
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum UscStatusEnum
        {
            /// <summary>
            /// Enum Ordinary for value: ORDINARY
            /// </summary>
            [EnumMember(Value = "ORDINARY")]
            ORDINARY = 1,

            /// <summary>
            /// Enum Exempt for value: EXEMPT
            /// </summary>
            [EnumMember(Value = "EXEMPT")]
            EXEMPT = 2

        }

        /// <summary>
        /// Gets or Sets UscStatus
        /// </summary>
        [DataMember(Name="uscStatus", EmitDefaultValue=false)]
        public UscStatusEnum UscStatus { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Payslip" /> class.
        /// </summary>
        /// <param name="lineItemID">lineItemID (required).</param>
        /// <param name="previousLineItemID">previousLineItemID.</param>
        /// <param name="employeeID">employeeID.</param>
        /// <param name="employerReference">employerReference.</param>
        /// <param name="name">name (required).</param>
        /// <param name="address">address.</param>
        /// <param name="dateOfBirth">dateOfBirth.</param>
        /// <param name="startDate">startDate.</param>
        /// <param name="leaveDate">leaveDate.</param>
        /// <param name="director">director.</param>
        /// <param name="shadowPayroll">shadowPayroll (default to false).</param>
        /// <param name="payFrequency">payFrequency.</param>
        /// <param name="payPeriod">payPeriod.</param>
        /// <param name="numberOfPayPeriods">numberOfPayPeriods.</param>
        /// <param name="rpnNumber">rpnNumber.</param>
        /// <param name="taxCredits">taxCredits.</param>
        /// <param name="taxRates">taxRates.</param>
        /// <param name="incomeTaxCalculationBasis">incomeTaxCalculationBasis.</param>
        /// <param name="exclusionOrder">exclusionOrder (default to false).</param>
        /// <param name="payDate">payDate (required).</param>
        /// <param name="grossPay">grossPay (required).</param>
        /// <param name="payForIncomeTax">payForIncomeTax (required).</param>
        /// <param name="incomeTaxPaid">incomeTaxPaid (required).</param>
        /// <param name="payForEmployeePRSI">payForEmployeePRSI (required).</param>
        /// <param name="payForEmployerPRSI">payForEmployerPRSI (required).</param>
        /// <param name="prsiExempt">prsiExempt (required) (default to false).</param>
        /// <param name="prsiExemptionReason">prsiExemptionReason.</param>
        /// <param name="prsiClassDetails">prsiClassDetails.</param>
        /// <param name="employeePRSIPaid">employeePRSIPaid.</param>
        /// <param name="employerPRSIPaid">employerPRSIPaid.</param>
        /// <param name="payForUSC">payForUSC (required).</param>
        /// <param name="uscStatus">uscStatus (required).</param>
        /// <param name="uscPaid">uscPaid.</param>
        /// <param name="lptDeducted">lptDeducted.</param>
        /// <param name="grossMedicalInsurance">grossMedicalInsurance.</param>
        /// <param name="shareBasedRemuneration">shareBasedRemuneration.</param>
        /// <param name="taxableBenefits">taxableBenefits.</param>
        /// <param name="taxableLumpSum">taxableLumpSum.</param>
        /// <param name="nonTaxableLumpSum">nonTaxableLumpSum.</param>
        /// <param name="pensionTracingNumbers">pensionTracingNumbers.</param>
        /// <param name="employerRBS">employerRBS.</param>
        /// <param name="employeeRBS">employeeRBS.</param>
        /// <param name="employerPRSA">employerPRSA.</param>
        /// <param name="employeePRSA">employeePRSA.</param>
        /// <param name="employeeRAC">employeeRAC.</param>
        /// <param name="employeeAVC">employeeAVC.</param>
        /// <param name="employeeASC">employeeASC.</param>
        /// <param name="employerPEPP">employerPEPP.</param>
        /// <param name="employeePEPP">employeePEPP.</param>
        /// <param name="otherPayments">otherPayments.</param>
        [JsonConstructorAttribute]
        protected Payslip() { }
        /// <summary>
        /// Every parameter is optional in C#, but ten of them are checked for null in a fixed
        /// order: lineItemID, name, payDate, grossPay, payForIncomeTax, incomeTaxPaid,
        /// payForEmployeePRSI, payForEmployerPRSI, prsiExempt, payForUSC. The first null stops
        /// construction, so the exception names only that one member even if several are missing.
        /// Lists and nested objects are stored by reference, not copied, so the caller and the new
        /// payslip share them. Instances read from JSON come through the protected JsonConstructor
        /// instead and skip every check below.
        /// </summary>
        public Payslip(string lineItemID = default(string), string previousLineItemID = default(string), PayrollEmployeeID employeeID = default(PayrollEmployeeID), string employerReference = default(string), PayrollName name = default(PayrollName), Address address = default(Address), DateTime? dateOfBirth = default(DateTime?), DateTime? startDate = default(DateTime?), DateTime? leaveDate = default(DateTime?), DirectorEnum? director = default(DirectorEnum?), bool? shadowPayroll = false, PayFrequencyEnum payFrequency = default(PayFrequencyEnum), int? payPeriod = default(int?), int? numberOfPayPeriods = default(int?), string rpnNumber = default(string), decimal? taxCredits = default(decimal?), List<PayslipTaxRate> taxRates = default(List<PayslipTaxRate>), IncomeTaxCalculationBasisEnum? incomeTaxCalculationBasis = default(IncomeTaxCalculationBasisEnum?), bool? exclusionOrder = false, DateTime? payDate = default(DateTime?), decimal? grossPay = default(decimal?), decimal? payForIncomeTax = default(decimal?), decimal? incomeTaxPaid = default(decimal?), decimal? payForEmployeePRSI = default(decimal?), decimal? payForEmployerPRSI = default(decimal?), bool? prsiExempt = false, PrsiExemptionReasonEnum? prsiExemptionReason = default(PrsiExemptionReasonEnum?), List<PRSIClassDetail> prsiClassDetails = default(List<PRSIClassDetail>), decimal? employeePRSIPaid = default(decimal?), decimal? employerPRSIPaid = default(decimal?), decimal? payForUSC = default(decimal?), UscStatusEnum uscStatus = default(UscStatusEnum), decimal? uscPaid = default(decimal?), decimal? lptDeducted = default(decimal?), decimal? grossMedicalInsurance = default(decimal?), decimal? shareBasedRemuneration = default(decimal?), decimal? taxableBenefits = default(decimal?), decimal? taxableLumpSum = default(decimal?), decimal? nonTaxableLumpSum = default(decimal?), List<PensionTracingNumber> pensionTracingNumbers = default(List<PensionTracingNumber>), decimal? employerRBS = default(decimal?), decimal? employeeRBS = default(decimal?), decimal? employerPRSA = default(decimal?), decimal? employeePRSA = default(decimal?), decimal? employeeRAC = default(decimal?), decimal? employeeAVC = default(decimal?), decimal? employeeASC = default(decimal?), decimal? employerPEPP = default(decimal?), decimal? employeePEPP = default(decimal?), List<OtherPayments> otherPayments = default(List<OtherPayments>))
        {
            // to ensure "lineItemID" is required (not null)
            if (lineItemID == null)
            {
                // InvalidDataException comes from System.IO, so callers that only catch
                // ArgumentNullException will not catch this failure. No partly built instance
                // reaches the caller.
                throw new InvalidDataException("lineItemID is a required property for Payslip and cannot be null");
            }
            else
            {
                // Only null is rejected here. An empty string is stored, and its length and
                // characters are checked later, by Validate.
                this.LineItemID = lineItemID;
            }
            // to ensure "name" is required (not null)
            if (name == null)
            {
                // Only the presence of the PayrollName is enforced. Its contents are not inspected
                // by this class.
                throw new InvalidDataException("name is a required property for Payslip and cannot be null");
            }
            else
            {
                // The reference is kept as given, so later changes the caller makes to this
                // PayrollName also show in this payslip and in its hash code.
                this.Name = name;
            }
            // PayFrequencyEnum is not nullable, so it cannot be null-checked. When the argument is
            // omitted, the stored value is default(PayFrequencyEnum), the numeric 0. With
            // EmitDefaultValue=false, Newtonsoft leaves a 0 value out of the JSON.
            this.PayFrequency = payFrequency;
            // to ensure "payDate" is required (not null)
            if (payDate == null)
            {
                // The check covers presence only. PayDate is not compared with StartDate,
                // LeaveDate or DateOfBirth anywhere in this class.
                throw new InvalidDataException("payDate is a required property for Payslip and cannot be null");
            }
            else
            {
                // PayDate stays a nullable DateTime even after this check, because the property
                // setter accepts null later.
                this.PayDate = payDate;
            }
            // to ensure "grossPay" is required (not null)
            if (grossPay == null)
            {
                // Zero and negative amounts pass this check. The limits from -999999999 up to
                // 999999999.99 are only applied when Validate is enumerated.
                throw new InvalidDataException("grossPay is a required property for Payslip and cannot be null");
            }
            else
            {
                // The decimal keeps the scale it was given, so 100m and 100.00m are both stored as
                // passed. They still compare equal in Equals.
                this.GrossPay = grossPay;
            }
            // to ensure "payForIncomeTax" is required (not null)
            if (payForIncomeTax == null)
            {
                // Required like grossPay. No relation between the two amounts is enforced, so
                // PayForIncomeTax may exceed GrossPay.
                throw new InvalidDataException("payForIncomeTax is a required property for Payslip and cannot be null");
            }
            else
            {
                // Stored unchanged. Range checking happens only in Validate.
                this.PayForIncomeTax = payForIncomeTax;
            }
            // to ensure "incomeTaxPaid" is required (not null)
            if (incomeTaxPaid == null)
            {
                // Required, but it is not compared against PayForIncomeTax, so a tax amount larger
                // than the pay it is taken from is accepted.
                throw new InvalidDataException("incomeTaxPaid is a required property for Payslip and cannot be null");
            }
            else
            {
                // Stored unchanged. Zero counts as present, because only null is rejected.
                this.IncomeTaxPaid = incomeTaxPaid;
            }
            // to ensure "payForEmployeePRSI" is required (not null)
            if (payForEmployeePRSI == null)
            {
                // The employee and employer PRSI pay amounts are required separately, and either
                // may differ from the other or from GrossPay.
                throw new InvalidDataException("payForEmployeePRSI is a required property for Payslip and cannot be null");
            }
            else
            {
                // Stored unchanged. Bounds come only from Validate.
                this.PayForEmployeePRSI = payForEmployeePRSI;
            }
            // to ensure "payForEmployerPRSI" is required (not null)
            if (payForEmployerPRSI == null)
            {
                // Required in the same way as the employee figure, with no cross-check between the
                // two.
                throw new InvalidDataException("payForEmployerPRSI is a required property for Payslip and cannot be null");
            }
            else
            {
                // Stored unchanged.
                this.PayForEmployerPRSI = payForEmployerPRSI;
            }
            // to ensure "prsiExempt" is required (not null)
            if (prsiExempt == null)
            {
                // The signature defaults this argument to false, so the throw fires only when a
                // caller explicitly passes null. That differs from shadowPayroll and
                // exclusionOrder below, where null is quietly turned into false.
                throw new InvalidDataException("prsiExempt is a required property for Payslip and cannot be null");
            }
            else
            {
                // True or false is stored as given. PrsiExemptionReason is set later on its own,
                // and nothing ties the two together.
                this.PrsiExempt = prsiExempt;
            }
            // to ensure "payForUSC" is required (not null)
            if (payForUSC == null)
            {
                // Last of the required checks. Reaching the lines after this block means every
                // checked argument was non-null.
                throw new InvalidDataException("payForUSC is a required property for Payslip and cannot be null");
            }
            else
            {
                // Stored unchanged. Validate applies the same two bounds as to the other amounts.
                this.PayForUSC = payForUSC;
            }
            // UscStatusEnum is not nullable, so it gets no null check. An omitted argument stores
            // numeric 0, which Newtonsoft then leaves out of the JSON because EmitDefaultValue is
            // false.
            this.UscStatus = uscStatus;
            // From here on, optional members are copied as given, and null is kept as null. Nulls
            // are left out of the JSON and count as matching only another null in Equals.
            this.PreviousLineItemID = previousLineItemID;
            // Stored by reference. Mutating the PayrollEmployeeID afterwards changes this
            // payslip's equality and hash code.
            this.EmployeeID = employeeID;
            // Accepted without checks here. Validate later applies its 50-character limit.
            this.EmployerReference = employerReference;
            // Stored by reference. The Address content is not inspected here.
            this.Address = address;
            // The three dates are independent, so a LeaveDate before StartDate, or a DateOfBirth
            // after either, passes both here and in Validate.
            this.DateOfBirth = dateOfBirth;
            this.StartDate = startDate;
            this.LeaveDate = leaveDate;
            // Director is nullable, so null means no value and is left out of the JSON. A set
            // value is written as "PROPRIETARY" or "NON_PROPRIETARY".
            this.Director = director;
            // use default value if no "shadowPayroll" provided
            if (shadowPayroll == null)
            {
                // A null argument becomes false, so ShadowPayroll is never null straight after
                // construction. The setter can still assign null later.
                this.ShadowPayroll = false;
            }
            else
            {
                // The argument's value, true or false, is stored as it is.
                this.ShadowPayroll = shadowPayroll;
            }
            // PayPeriod is not range-checked and not compared with NumberOfPayPeriods, so
            // PayPeriod 60 with NumberOfPayPeriods 52 is accepted here and by Validate.
            this.PayPeriod = payPeriod;
            this.NumberOfPayPeriods = numberOfPayPeriods;
            // The RPN text is taken as given. Validate later caps it at 20 characters and
            // restricts it to letters, digits, underscore, hyphen and backslash.
            this.RpnNumber = rpnNumber;
            // TaxCredits may be null. In Validate, a null amount fails neither bound check,
            // because lifted decimal comparisons with null are false.
            this.TaxCredits = taxCredits;
            // The list is shared, not copied. Adding a rate to the caller's list afterwards
            // changes this payslip's ToJson output, its Equals result and its hash code. That
            // matters if the payslip is a dictionary key.
            this.TaxRates = taxRates;
            // Nullable, so an unset basis is omitted from the JSON. A set value is written as
            // "CUMULATIVE", "WEEK_1" or "EMERGENCY".
            this.IncomeTaxCalculationBasis = incomeTaxCalculationBasis;
            // use default value if no "exclusionOrder" provided
            if (exclusionOrder == null)
            {
                // Same null-to-false rule as ShadowPayroll. The exclusion order flag is therefore
                // never null after construction.
                this.ExclusionOrder = false;
            }
            else
            {
                // The argument's value is stored as it is.
                this.ExclusionOrder = exclusionOrder;
            }
            // Set independently of PrsiExempt, so a reason can be present while PrsiExempt is
            // false, or absent while it is true.
            this.PrsiExemptionReason = prsiExemptionReason;
            // The list is shared by reference. Equals compares it element by element in order, so
            // reordering its entries makes two payslips unequal.
            this.PrsiClassDetails = prsiClassDetails;
            // The paid PRSI amounts are optional, unlike the PRSI pay amounts above. No link
            // between paid and pay figures is enforced.
            this.EmployeePRSIPaid = employeePRSIPaid;
            // Optional. Bounds are checked only in Validate.
            this.EmployerPRSIPaid = employerPRSIPaid;
            // Optional even though PayForUSC is required. When UscStatus is EXEMPT, nothing forces
            // this to be null or zero.
            this.UscPaid = uscPaid;
            // Optional amount, range-checked in Validate like the others.
            this.LptDeducted = lptDeducted;
            // Optional. Stored as given.
            this.GrossMedicalInsurance = grossMedicalInsurance;
            // Optional. Stored as given.
            this.ShareBasedRemuneration = shareBasedRemuneration;
            // Optional. Not added to or compared with GrossPay anywhere in this class.
            this.TaxableBenefits = taxableBenefits;
            // The taxable and non-taxable lump sums are independent members with no rule linking
            // them.
            this.TaxableLumpSum = taxableLumpSum;
            // Optional. Stored as given.
            this.NonTaxableLumpSum = nonTaxableLumpSum;
            // Shared by reference like the other lists. A null list and an empty list are
            // different values in Equals.
            this.PensionTracingNumbers = pensionTracingNumbers;
            // The employer and employee contribution pairs below are stored separately, and no
            // total is derived from them.
            this.EmployerRBS = employerRBS;
            this.EmployeeRBS = employeeRBS;
            // Optional. Stored as given.
            this.EmployerPRSA = employerPRSA;
            this.EmployeePRSA = employeePRSA;
            // Optional. Stored as given.
            this.EmployeeRAC = employeeRAC;
            this.EmployeeAVC = employeeAVC;
            // Optional. Stored as given.
            this.EmployeeASC = employeeASC;
            this.EmployerPEPP = employerPEPP;
            // Optional. Stored as given.
            this.EmployeePEPP = employeePEPP;
            // Last assignment. The list is shared with the caller and not copied.
            this.OtherPayments = otherPayments;
        }
        
        /// <summary>
        /// Gets or Sets LineItemID
        /// </summary>
        [DataMember(Name="lineItemID", EmitDefaultValue=false)]
        public string LineItemID { get; set; }

        /// <summary>
        /// Gets or Sets PreviousLineItemID
        /// </summary>
        [DataMember(Name="previousLineItemID", EmitDefaultValue=false)]
        public string PreviousLineItemID { get; set; }

        /// <summary>
        /// Gets or Sets EmployeeID
        /// </summary>
        [DataMember(Name="employeeID", EmitDefaultValue=false)]
        public PayrollEmployeeID EmployeeID { get; set; }

        /// <summary>
        /// Gets or Sets EmployerReference
        /// </summary>
        [DataMember(Name="employerReference", EmitDefaultValue=false)]
        public string EmployerReference { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public PayrollName Name { get; set; }

        /// <summary>
        /// Gets or Sets Address
        /// </summary>
        [DataMember(Name="address", EmitDefaultValue=false)]
        public Address Address { get; set; }

        /// <summary>
        /// Gets or Sets DateOfBirth
        /// </summary>
        [DataMember(Name="dateOfBirth", EmitDefaultValue=false)]
        [JsonConverter(typeof(Belvovan.ROS.Client.SwaggerDateConverter))]
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Gets or Sets StartDate
        /// </summary>
        [DataMember(Name="startDate", EmitDefaultValue=false)]
        [JsonConverter(typeof(Belvovan.ROS.Client.SwaggerDateConverter))]
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// Gets or Sets LeaveDate
        /// </summary>
        [DataMember(Name="leaveDate", EmitDefaultValue=false)]
        [JsonConverter(typeof(Belvovan.ROS.Client.SwaggerDateConverter))]
        public DateTime? LeaveDate { get; set; }

        /// <summary>
        /// Gets or Sets ShadowPayroll
        /// </summary>
        [DataMember(Name="shadowPayroll", EmitDefaultValue=false)]
        public bool? ShadowPayroll { get; set; }

        /// <summary>
        /// Gets or Sets PayPeriod
        /// </summary>
        [DataMember(Name="payPeriod", EmitDefaultValue=false)]
        public int? PayPeriod { get; set; }

        /// <summary>
        /// Gets or Sets NumberOfPayPeriods
        /// </summary>
        [DataMember(Name="numberOfPayPeriods", EmitDefaultValue=false)]
        public int? NumberOfPayPeriods { get; set; }

        /// <summary>
        /// Gets or Sets RpnNumber
        /// </summary>
        [DataMember(Name="rpnNumber", EmitDefaultValue=false)]
        public string RpnNumber { get; set; }

        /// <summary>
        /// Gets or Sets TaxCredits
        /// </summary>
        [DataMember(Name="taxCredits", EmitDefaultValue=false)]
        public decimal? TaxCredits { get; set; }

        /// <summary>
        /// Gets or Sets TaxRates
        /// </summary>
        [DataMember(Name="taxRates", EmitDefaultValue=false)]
        public List<PayslipTaxRate> TaxRates { get; set; }

        /// <summary>
        /// Gets or Sets ExclusionOrder
        /// </summary>
        [DataMember(Name="exclusionOrder", EmitDefaultValue=false)]
        public bool? ExclusionOrder { get; set; }

        /// <summary>
        /// Gets or Sets PayDate
        /// </summary>
        [DataMember(Name="payDate", EmitDefaultValue=false)]
        [JsonConverter(typeof(Belvovan.ROS.Client.SwaggerDateConverter))]
        public DateTime? PayDate { get; set; }

        /// <summary>
        /// Gets or Sets GrossPay
        /// </summary>
        [DataMember(Name="grossPay", EmitDefaultValue=false)]
        public decimal? GrossPay { get; set; }

        /// <summary>
        /// Gets or Sets PayForIncomeTax
        /// </summary>
        [DataMember(Name="payForIncomeTax", EmitDefaultValue=false)]
        public decimal? PayForIncomeTax { get; set; }

        /// <summary>
        /// Gets or Sets IncomeTaxPaid
        /// </summary>
        [DataMember(Name="incomeTaxPaid", EmitDefaultValue=false)]
        public decimal? IncomeTaxPaid { get; set; }

        /// <summary>
        /// Gets or Sets PayForEmployeePRSI
        /// </summary>
        [DataMember(Name="payForEmployeePRSI", EmitDefaultValue=false)]
        public decimal? PayForEmployeePRSI { get; set; }

        /// <summary>
        /// Gets or Sets PayForEmployerPRSI
        /// </summary>
        [DataMember(Name="payForEmployerPRSI", EmitDefaultValue=false)]
        public decimal? PayForEmployerPRSI { get; set; }

        /// <summary>
        /// Gets or Sets PrsiExempt
        /// </summary>
        [DataMember(Name="prsiExempt", EmitDefaultValue=false)]
        public bool? PrsiExempt { get; set; }

        /// <summary>
        /// Gets or Sets PrsiClassDetails
        /// </summary>
        [DataMember(Name="prsiClassDetails", EmitDefaultValue=false)]
        public List<PRSIClassDetail> PrsiClassDetails { get; set; }

        /// <summary>
        /// Gets or Sets EmployeePRSIPaid
        /// </summary>
        [DataMember(Name="employeePRSIPaid", EmitDefaultValue=false)]
        public decimal? EmployeePRSIPaid { get; set; }

        /// <summary>
        /// Gets or Sets EmployerPRSIPaid
        /// </summary>
        [DataMember(Name="employerPRSIPaid", EmitDefaultValue=false)]
        public decimal? EmployerPRSIPaid { get; set; }

        /// <summary>
        /// Gets or Sets PayForUSC
        /// </summary>
        [DataMember(Name="payForUSC", EmitDefaultValue=false)]
        public decimal? PayForUSC { get; set; }

        /// <summary>
        /// Gets or Sets UscPaid
        /// </summary>
        [DataMember(Name="uscPaid", EmitDefaultValue=false)]
        public decimal? UscPaid { get; set; }

        /// <summary>
        /// Gets or Sets LptDeducted
        /// </summary>
        [DataMember(Name="lptDeducted", EmitDefaultValue=false)]
        public decimal? LptDeducted { get; set; }

        /// <summary>
        /// Gets or Sets GrossMedicalInsurance
        /// </summary>
        [DataMember(Name="grossMedicalInsurance", EmitDefaultValue=false)]
        public decimal? GrossMedicalInsurance { get; set; }

        /// <summary>
        /// Gets or Sets ShareBasedRemuneration
        /// </summary>
        [DataMember(Name="shareBasedRemuneration", EmitDefaultValue=false)]
        public decimal? ShareBasedRemuneration { get; set; }

        /// <summary>
        /// Gets or Sets TaxableBenefits
        /// </summary>
        [DataMember(Name="taxableBenefits", EmitDefaultValue=false)]
        public decimal? TaxableBenefits { get; set; }

        /// <summary>
        /// Gets or Sets TaxableLumpSum
        /// </summary>
        [DataMember(Name="taxableLumpSum", EmitDefaultValue=false)]
        public decimal? TaxableLumpSum { get; set; }

        /// <summary>
        /// Gets or Sets NonTaxableLumpSum
        /// </summary>
        [DataMember(Name="nonTaxableLumpSum", EmitDefaultValue=false)]
        public decimal? NonTaxableLumpSum { get; set; }

        /// <summary>
        /// Gets or Sets PensionTracingNumbers
        /// </summary>
        [DataMember(Name="pensionTracingNumbers", EmitDefaultValue=false)]
        public List<PensionTracingNumber> PensionTracingNumbers { get; set; }

        /// <summary>
        /// Gets or Sets EmployerRBS
        /// </summary>
        [DataMember(Name="employerRBS", EmitDefaultValue=false)]
        public decimal? EmployerRBS { get; set; }

        /// <summary>
        /// Gets or Sets EmployeeRBS
        /// </summary>
        [DataMember(Name="employeeRBS", EmitDefaultValue=false)]
        public decimal? EmployeeRBS { get; set; }

        /// <summary>
        /// Gets or Sets EmployerPRSA
        /// </summary>
        [DataMember(Name="employerPRSA", EmitDefaultValue=false)]
        public decimal? EmployerPRSA { get; set; }

        /// <summary>
        /// Gets or Sets EmployeePRSA
        /// </summary>
        [DataMember(Name="employeePRSA", EmitDefaultValue=false)]
        public decimal? EmployeePRSA { get; set; }

        /// <summary>
        /// Gets or Sets EmployeeRAC
        /// </summary>
        [DataMember(Name="employeeRAC", EmitDefaultValue=false)]
        public decimal? EmployeeRAC { get; set; }

        /// <summary>
        /// Gets or Sets EmployeeAVC
        /// </summary>
        [DataMember(Name="employeeAVC", EmitDefaultValue=false)]
        public decimal? EmployeeAVC { get; set; }

        /// <summary>
        /// Gets or Sets EmployeeASC
        /// </summary>
        [DataMember(Name="employeeASC", EmitDefaultValue=false)]
        public decimal? EmployeeASC { get; set; }

        /// <summary>
        /// Gets or Sets EmployerPEPP
        /// </summary>
        [DataMember(Name="employerPEPP", EmitDefaultValue=false)]
        public decimal? EmployerPEPP { get; set; }

        /// <summary>
        /// Gets or Sets EmployeePEPP
        /// </summary>
        [DataMember(Name="employeePEPP", EmitDefaultValue=false)]
        public decimal? EmployeePEPP { get; set; }

        /// <summary>
        /// Gets or Sets OtherPayments
        /// </summary>
        [DataMember(Name="otherPayments", EmitDefaultValue=false)]
        public List<OtherPayments> OtherPayments { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a multi-line text for logs and debugging, not for exchange. It uses .NET
            // ToString formatting rather than the JSON converters, so its output cannot be read
            // back. Use ToJson for the wire form.
            var sb = new StringBuilder();
            sb.Append("class Payslip {\n");
            // StringBuilder.Append with a null string appends nothing, so an unset member shows as
            // its label followed by nothing.
            sb.Append("  LineItemID: ").Append(LineItemID).Append("\n");
            sb.Append("  PreviousLineItemID: ").Append(PreviousLineItemID).Append("\n");
            // Nested objects print through their own type's ToString, so what appears here depends
            // on PayrollEmployeeID.
            sb.Append("  EmployeeID: ").Append(EmployeeID).Append("\n");
            sb.Append("  EmployerReference: ").Append(EmployerReference).Append("\n");
            // PayrollName also prints through its own ToString.
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Address: ").Append(Address).Append("\n");
            // A set date is boxed and printed with the current culture's DateTime format,
            // including the time of day. That can differ from the form SwaggerDateConverter writes
            // to JSON.
            sb.Append("  DateOfBirth: ").Append(DateOfBirth).Append("\n");
            sb.Append("  StartDate: ").Append(StartDate).Append("\n");
            sb.Append("  LeaveDate: ").Append(LeaveDate).Append("\n");
            // An enum prints its C# member name. NONPROPRIETARY appears here, while the JSON
            // carries "NON_PROPRIETARY".
            sb.Append("  Director: ").Append(Director).Append("\n");
            sb.Append("  ShadowPayroll: ").Append(ShadowPayroll).Append("\n");
            // The member name is printed, so FOURWEEKLY appears here but "FOUR_WEEKLY" in the
            // JSON. An unset value of 0, which no member has, prints as "0".
            sb.Append("  PayFrequency: ").Append(PayFrequency).Append("\n");
            sb.Append("  PayPeriod: ").Append(PayPeriod).Append("\n");
            sb.Append("  NumberOfPayPeriods: ").Append(NumberOfPayPeriods).Append("\n");
            sb.Append("  RpnNumber: ").Append(RpnNumber).Append("\n");
            // A decimal prints with its stored scale and the current culture's separator. For
            // example, 1234.50m prints as "1234.50" or "1234,50" depending on culture.
            sb.Append("  TaxCredits: ").Append(TaxCredits).Append("\n");
            // List<T> does not override ToString, so this prints the list's type name rather than
            // its entries.
            sb.Append("  TaxRates: ").Append(TaxRates).Append("\n");
            sb.Append("  IncomeTaxCalculationBasis: ").Append(IncomeTaxCalculationBasis).Append("\n");
            sb.Append("  ExclusionOrder: ").Append(ExclusionOrder).Append("\n");
            // Same culture-dependent date formatting as DateOfBirth.
            sb.Append("  PayDate: ").Append(PayDate).Append("\n");
            // Amounts print with the scale they were given, so 100m and 100.00m look different
            // here even though Equals treats them as equal.
            sb.Append("  GrossPay: ").Append(GrossPay).Append("\n");
            sb.Append("  PayForIncomeTax: ").Append(PayForIncomeTax).Append("\n");
            sb.Append("  IncomeTaxPaid: ").Append(IncomeTaxPaid).Append("\n");
            sb.Append("  PayForEmployeePRSI: ").Append(PayForEmployeePRSI).Append("\n");
            sb.Append("  PayForEmployerPRSI: ").Append(PayForEmployerPRSI).Append("\n");
            // A nullable bool prints "True" or "False", or nothing when null.
            sb.Append("  PrsiExempt: ").Append(PrsiExempt).Append("\n");
            sb.Append("  PrsiExemptionReason: ").Append(PrsiExemptionReason).Append("\n");
            // Like TaxRates, this shows the list type name only.
            sb.Append("  PrsiClassDetails: ").Append(PrsiClassDetails).Append("\n");
            sb.Append("  EmployeePRSIPaid: ").Append(EmployeePRSIPaid).Append("\n");
            sb.Append("  EmployerPRSIPaid: ").Append(EmployerPRSIPaid).Append("\n");
            sb.Append("  PayForUSC: ").Append(PayForUSC).Append("\n");
            // Prints ORDINARY or EXEMPT, or "0" if never set.
            sb.Append("  UscStatus: ").Append(UscStatus).Append("\n");
            sb.Append("  UscPaid: ").Append(UscPaid).Append("\n");
            sb.Append("  LptDeducted: ").Append(LptDeducted).Append("\n");
            sb.Append("  GrossMedicalInsurance: ").Append(GrossMedicalInsurance).Append("\n");
            sb.Append("  ShareBasedRemuneration: ").Append(ShareBasedRemuneration).Append("\n");
            sb.Append("  TaxableBenefits: ").Append(TaxableBenefits).Append("\n");
            sb.Append("  TaxableLumpSum: ").Append(TaxableLumpSum).Append("\n");
            sb.Append("  NonTaxableLumpSum: ").Append(NonTaxableLumpSum).Append("\n");
            // Type name only, not the tracing numbers.
            sb.Append("  PensionTracingNumbers: ").Append(PensionTracingNumbers).Append("\n");
            sb.Append("  EmployerRBS: ").Append(EmployerRBS).Append("\n");
            sb.Append("  EmployeeRBS: ").Append(EmployeeRBS).Append("\n");
            sb.Append("  EmployerPRSA: ").Append(EmployerPRSA).Append("\n");
            sb.Append("  EmployeePRSA: ").Append(EmployeePRSA).Append("\n");
            sb.Append("  EmployeeRAC: ").Append(EmployeeRAC).Append("\n");
            sb.Append("  EmployeeAVC: ").Append(EmployeeAVC).Append("\n");
            sb.Append("  EmployeeASC: ").Append(EmployeeASC).Append("\n");
            sb.Append("  EmployerPEPP: ").Append(EmployerPEPP).Append("\n");
            sb.Append("  EmployeePEPP: ").Append(EmployeePEPP).Append("\n");
            // Type name only, not the entries.
            sb.Append("  OtherPayments: ").Append(OtherPayments).Append("\n");
            sb.Append("}\n");
            // Each line above ends in "\n", including the closing brace, so the text always ends
            // with a newline.
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft sees the DataContract attribute and serializes only DataMember
            // properties, under their Name values. EmitDefaultValue=false makes it skip members
            // that hold their type's default: null for the nullable members, and 0 for
            // PayFrequency and UscStatus. An explicit false or 0m in a nullable member is still
            // written. The method is virtual, so a subclass may replace this output.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as-cast yields null for null input and for objects of any other type, and the
            // typed overload then returns false. Subclass instances do pass the cast.
            return this.Equals(input as Payslip);
        }

        /// <summary>
        /// Returns true if Payslip instances are equal
        /// </summary>
        /// <param name="input">Instance of Payslip to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Payslip input)
        {
            // Only null input is rejected early. Comparing an instance with itself still walks
            // every member.
            if (input == null)
                return false;

            // The clauses are joined with &&, so evaluation stops at the first differing member.
            // Each clause is true when == holds, meaning both null, same reference, or equal
            // nullable values, or else when the left value's Equals accepts the right. Strings
            // compare ordinally and case-sensitively, so "AB1" and "ab1" differ. Decimals compare
            // by value, so 1.0m equals 1.00m. List members need both sides non-null and
            // SequenceEqual in the same order, so a null list never equals an empty one.
            return 
                (
                    this.LineItemID == input.LineItemID ||
                    (this.LineItemID != null &&
                    this.LineItemID.Equals(input.LineItemID))
                ) && 
                (
                    this.PreviousLineItemID == input.PreviousLineItemID ||
                    (this.PreviousLineItemID != null &&
                    this.PreviousLineItemID.Equals(input.PreviousLineItemID))
                ) && 
                (
                    this.EmployeeID == input.EmployeeID ||
                    (this.EmployeeID != null &&
                    this.EmployeeID.Equals(input.EmployeeID))
                ) && 
                (
                    this.EmployerReference == input.EmployerReference ||
                    (this.EmployerReference != null &&
                    this.EmployerReference.Equals(input.EmployerReference))
                ) && 
                (
                    this.Name == input.Name ||
                    (this.Name != null &&
                    this.Name.Equals(input.Name))
                ) && 
                (
                    this.Address == input.Address ||
                    (this.Address != null &&
                    this.Address.Equals(input.Address))
                ) && 
                (
                    this.DateOfBirth == input.DateOfBirth ||
                    (this.DateOfBirth != null &&
                    this.DateOfBirth.Equals(input.DateOfBirth))
                ) && 
                (
                    this.StartDate == input.StartDate ||
                    (this.StartDate != null &&
                    this.StartDate.Equals(input.StartDate))
                ) && 
                (
                    this.LeaveDate == input.LeaveDate ||
                    (this.LeaveDate != null &&
                    this.LeaveDate.Equals(input.LeaveDate))
                ) && 
                (
                    this.Director == input.Director ||
                    (this.Director != null &&
                    this.Director.Equals(input.Director))
                ) && 
                (
                    this.ShadowPayroll == input.ShadowPayroll ||
                    (this.ShadowPayroll != null &&
                    this.ShadowPayroll.Equals(input.ShadowPayroll))
                ) && 
                (
                    this.PayFrequency == input.PayFrequency ||
                    (this.PayFrequency != null &&
                    this.PayFrequency.Equals(input.PayFrequency))
                ) && 
                (
                    this.PayPeriod == input.PayPeriod ||
                    (this.PayPeriod != null &&
                    this.PayPeriod.Equals(input.PayPeriod))
                ) && 
                (
                    this.NumberOfPayPeriods == input.NumberOfPayPeriods ||
                    (this.NumberOfPayPeriods != null &&
                    this.NumberOfPayPeriods.Equals(input.NumberOfPayPeriods))
                ) && 
                (
                    this.RpnNumber == input.RpnNumber ||
                    (this.RpnNumber != null &&
                    this.RpnNumber.Equals(input.RpnNumber))
                ) && 
                (
                    this.TaxCredits == input.TaxCredits ||
                    (this.TaxCredits != null &&
                    this.TaxCredits.Equals(input.TaxCredits))
                ) && 
                (
                    this.TaxRates == input.TaxRates ||
                    this.TaxRates != null &&
                    input.TaxRates != null &&
                    this.TaxRates.SequenceEqual(input.TaxRates)
                ) && 
                (
                    this.IncomeTaxCalculationBasis == input.IncomeTaxCalculationBasis ||
                    (this.IncomeTaxCalculationBasis != null &&
                    this.IncomeTaxCalculationBasis.Equals(input.IncomeTaxCalculationBasis))
                ) && 
                (
                    this.ExclusionOrder == input.ExclusionOrder ||
                    (this.ExclusionOrder != null &&
                    this.ExclusionOrder.Equals(input.ExclusionOrder))
                ) && 
                (
                    this.PayDate == input.PayDate ||
                    (this.PayDate != null &&
                    this.PayDate.Equals(input.PayDate))
                ) && 
                (
                    this.GrossPay == input.GrossPay ||
                    (this.GrossPay != null &&
                    this.GrossPay.Equals(input.GrossPay))
                ) && 
                (
                    this.PayForIncomeTax == input.PayForIncomeTax ||
                    (this.PayForIncomeTax != null &&
                    this.PayForIncomeTax.Equals(input.PayForIncomeTax))
                ) && 
                (
                    this.IncomeTaxPaid == input.IncomeTaxPaid ||
                    (this.IncomeTaxPaid != null &&
                    this.IncomeTaxPaid.Equals(input.IncomeTaxPaid))
                ) && 
                (
                    this.PayForEmployeePRSI == input.PayForEmployeePRSI ||
                    (this.PayForEmployeePRSI != null &&
                    this.PayForEmployeePRSI.Equals(input.PayForEmployeePRSI))
                ) && 
                (
                    this.PayForEmployerPRSI == input.PayForEmployerPRSI ||
                    (this.PayForEmployerPRSI != null &&
                    this.PayForEmployerPRSI.Equals(input.PayForEmployerPRSI))
                ) && 
                (
                    this.PrsiExempt == input.PrsiExempt ||
                    (this.PrsiExempt != null &&
                    this.PrsiExempt.Equals(input.PrsiExempt))
                ) && 
                (
                    this.PrsiExemptionReason == input.PrsiExemptionReason ||
                    (this.PrsiExemptionReason != null &&
                    this.PrsiExemptionReason.Equals(input.PrsiExemptionReason))
                ) && 
                (
                    this.PrsiClassDetails == input.PrsiClassDetails ||
                    this.PrsiClassDetails != null &&
                    input.PrsiClassDetails != null &&
                    this.PrsiClassDetails.SequenceEqual(input.PrsiClassDetails)
                ) && 
                (
                    this.EmployeePRSIPaid == input.EmployeePRSIPaid ||
                    (this.EmployeePRSIPaid != null &&
                    this.EmployeePRSIPaid.Equals(input.EmployeePRSIPaid))
                ) && 
                (
                    this.EmployerPRSIPaid == input.EmployerPRSIPaid ||
                    (this.EmployerPRSIPaid != null &&
                    this.EmployerPRSIPaid.Equals(input.EmployerPRSIPaid))
                ) && 
                (
                    this.PayForUSC == input.PayForUSC ||
                    (this.PayForUSC != null &&
                    this.PayForUSC.Equals(input.PayForUSC))
                ) && 
                (
                    this.UscStatus == input.UscStatus ||
                    (this.UscStatus != null &&
                    this.UscStatus.Equals(input.UscStatus))
                ) && 
                (
                    this.UscPaid == input.UscPaid ||
                    (this.UscPaid != null &&
                    this.UscPaid.Equals(input.UscPaid))
                ) && 
                (
                    this.LptDeducted == input.LptDeducted ||
                    (this.LptDeducted != null &&
                    this.LptDeducted.Equals(input.LptDeducted))
                ) && 
                (
                    this.GrossMedicalInsurance == input.GrossMedicalInsurance ||
                    (this.GrossMedicalInsurance != null &&
                    this.GrossMedicalInsurance.Equals(input.GrossMedicalInsurance))
                ) && 
                (
                    this.ShareBasedRemuneration == input.ShareBasedRemuneration ||
                    (this.ShareBasedRemuneration != null &&
                    this.ShareBasedRemuneration.Equals(input.ShareBasedRemuneration))
                ) && 
                (
                    this.TaxableBenefits == input.TaxableBenefits ||
                    (this.TaxableBenefits != null &&
                    this.TaxableBenefits.Equals(input.TaxableBenefits))
                ) && 
                (
                    this.TaxableLumpSum == input.TaxableLumpSum ||
                    (this.TaxableLumpSum != null &&
                    this.TaxableLumpSum.Equals(input.TaxableLumpSum))
                ) && 
                (
                    this.NonTaxableLumpSum == input.NonTaxableLumpSum ||
                    (this.NonTaxableLumpSum != null &&
                    this.NonTaxableLumpSum.Equals(input.NonTaxableLumpSum))
                ) && 
                (
                    this.PensionTracingNumbers == input.PensionTracingNumbers ||
                    this.PensionTracingNumbers != null &&
                    input.PensionTracingNumbers != null &&
                    this.PensionTracingNumbers.SequenceEqual(input.PensionTracingNumbers)
                ) && 
                (
                    this.EmployerRBS == input.EmployerRBS ||
                    (this.EmployerRBS != null &&
                    this.EmployerRBS.Equals(input.EmployerRBS))
                ) && 
                (
                    this.EmployeeRBS == input.EmployeeRBS ||
                    (this.EmployeeRBS != null &&
                    this.EmployeeRBS.Equals(input.EmployeeRBS))
                ) && 
                (
                    this.EmployerPRSA == input.EmployerPRSA ||
                    (this.EmployerPRSA != null &&
                    this.EmployerPRSA.Equals(input.EmployerPRSA))
                ) && 
                (
                    this.EmployeePRSA == input.EmployeePRSA ||
                    (this.EmployeePRSA != null &&
                    this.EmployeePRSA.Equals(input.EmployeePRSA))
                ) && 
                (
                    this.EmployeeRAC == input.EmployeeRAC ||
                    (this.EmployeeRAC != null &&
                    this.EmployeeRAC.Equals(input.EmployeeRAC))
                ) && 
                (
                    this.EmployeeAVC == input.EmployeeAVC ||
                    (this.EmployeeAVC != null &&
                    this.EmployeeAVC.Equals(input.EmployeeAVC))
                ) && 
                (
                    this.EmployeeASC == input.EmployeeASC ||
                    (this.EmployeeASC != null &&
                    this.EmployeeASC.Equals(input.EmployeeASC))
                ) && 
                (
                    this.EmployerPEPP == input.EmployerPEPP ||
                    (this.EmployerPEPP != null &&
                    this.EmployerPEPP.Equals(input.EmployerPEPP))
                ) && 
                (
                    this.EmployeePEPP == input.EmployeePEPP ||
                    (this.EmployeePEPP != null &&
                    this.EmployeePEPP.Equals(input.EmployeePEPP))
                ) && 
                (
                    this.OtherPayments == input.OtherPayments ||
                    this.OtherPayments != null &&
                    input.OtherPayments != null &&
                    this.OtherPayments.SequenceEqual(input.OtherPayments)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
                // Hashing starts at 41. Each non-null member turns hashCode into hashCode * 59 +
                // memberHash, so member order matters. For example, if LineItemID hashes to 7, the
                // code becomes 41 * 59 + 7 = 2426 before the next member. In C#'s default
                // unchecked context, the repeated multiplication wraps on overflow instead of
                // throwing.
                int hashCode = 41;
                // String hash codes can differ between processes (on .NET Core they are randomized
                // per run), so this hash suits in-memory lookups only and must not be stored.
                if (this.LineItemID != null)
                    hashCode = hashCode * 59 + this.LineItemID.GetHashCode();
                if (this.PreviousLineItemID != null)
                    hashCode = hashCode * 59 + this.PreviousLineItemID.GetHashCode();
                // A null member is skipped entirely, without even the multiply, so leaving a
                // member unset gives a different hash from any value it could hold.
                if (this.EmployeeID != null)
                    hashCode = hashCode * 59 + this.EmployeeID.GetHashCode();
                if (this.EmployerReference != null)
                    hashCode = hashCode * 59 + this.EmployerReference.GetHashCode();
                // PayrollName's own GetHashCode is used, so the result follows whatever that type
                // counts as equal.
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                if (this.Address != null)
                    hashCode = hashCode * 59 + this.Address.GetHashCode();
                // A nullable DateTime contributes the hash of its value. Two equal dates give the
                // same contribution, in line with Equals.
                if (this.DateOfBirth != null)
                    hashCode = hashCode * 59 + this.DateOfBirth.GetHashCode();
                if (this.StartDate != null)
                    hashCode = hashCode * 59 + this.StartDate.GetHashCode();
                if (this.LeaveDate != null)
                    hashCode = hashCode * 59 + this.LeaveDate.GetHashCode();
                // Director is nullable and is skipped when unset. A set value contributes the hash
                // of its enum value.
                if (this.Director != null)
                    hashCode = hashCode * 59 + this.Director.GetHashCode();
                if (this.ShadowPayroll != null)
                    hashCode = hashCode * 59 + this.ShadowPayroll.GetHashCode();
                // PayFrequency is a non-nullable enum, so the comparison with null is always true
                // and this member always contributes, including a value of 0.
                if (this.PayFrequency != null)
                    hashCode = hashCode * 59 + this.PayFrequency.GetHashCode();
                if (this.PayPeriod != null)
                    hashCode = hashCode * 59 + this.PayPeriod.GetHashCode();
                if (this.NumberOfPayPeriods != null)
                    hashCode = hashCode * 59 + this.NumberOfPayPeriods.GetHashCode();
                if (this.RpnNumber != null)
                    hashCode = hashCode * 59 + this.RpnNumber.GetHashCode();
                // Decimal hashing treats values of different scale alike, so 1.0m and 1.00m add
                // the same amount, which keeps the hash consistent with Equals.
                if (this.TaxCredits != null)
                    hashCode = hashCode * 59 + this.TaxCredits.GetHashCode();
                // List<T> inherits reference-based hashing, which would give sequence-equal lists
                // different codes. The list's contribution is therefore taken from ListHash.Of.
                if (this.TaxRates != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.TaxRates);
                if (this.IncomeTaxCalculationBasis != null)
                    hashCode = hashCode * 59 + this.IncomeTaxCalculationBasis.GetHashCode();
                if (this.ExclusionOrder != null)
                    hashCode = hashCode * 59 + this.ExclusionOrder.GetHashCode();
                // PayDate is non-null after the public constructor, but it can be null on
                // JSON-built instances or after a setter call, so the null test still matters.
                if (this.PayDate != null)
                    hashCode = hashCode * 59 + this.PayDate.GetHashCode();
                if (this.GrossPay != null)
                    hashCode = hashCode * 59 + this.GrossPay.GetHashCode();
                if (this.PayForIncomeTax != null)
                    hashCode = hashCode * 59 + this.PayForIncomeTax.GetHashCode();
                if (this.IncomeTaxPaid != null)
                    hashCode = hashCode * 59 + this.IncomeTaxPaid.GetHashCode();
                if (this.PayForEmployeePRSI != null)
                    hashCode = hashCode * 59 + this.PayForEmployeePRSI.GetHashCode();
                if (this.PayForEmployerPRSI != null)
                    hashCode = hashCode * 59 + this.PayForEmployerPRSI.GetHashCode();
                // A bool hashes to 1 for true and 0 for false. A false PrsiExempt still multiplies
                // by 59, while a null one leaves hashCode untouched: starting from 41, false gives
                // 2419 and null stays at 41.
                if (this.PrsiExempt != null)
                    hashCode = hashCode * 59 + this.PrsiExempt.GetHashCode();
                if (this.PrsiExemptionReason != null)
                    hashCode = hashCode * 59 + this.PrsiExemptionReason.GetHashCode();
                // The same list hashing as TaxRates. Because Equals compares in order, reordering
                // entries may change the hash as well.
                if (this.PrsiClassDetails != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.PrsiClassDetails);
                if (this.EmployeePRSIPaid != null)
                    hashCode = hashCode * 59 + this.EmployeePRSIPaid.GetHashCode();
                if (this.EmployerPRSIPaid != null)
                    hashCode = hashCode * 59 + this.EmployerPRSIPaid.GetHashCode();
                if (this.PayForUSC != null)
                    hashCode = hashCode * 59 + this.PayForUSC.GetHashCode();
                // UscStatus is a non-nullable enum and always contributes. For an int-based enum
                // the contribution is its numeric value, so EXEMPT adds 2.
                if (this.UscStatus != null)
                    hashCode = hashCode * 59 + this.UscStatus.GetHashCode();
                if (this.UscPaid != null)
                    hashCode = hashCode * 59 + this.UscPaid.GetHashCode();
                if (this.LptDeducted != null)
                    hashCode = hashCode * 59 + this.LptDeducted.GetHashCode();
                if (this.GrossMedicalInsurance != null)
                    hashCode = hashCode * 59 + this.GrossMedicalInsurance.GetHashCode();
                if (this.ShareBasedRemuneration != null)
                    hashCode = hashCode * 59 + this.ShareBasedRemuneration.GetHashCode();
                if (this.TaxableBenefits != null)
                    hashCode = hashCode * 59 + this.TaxableBenefits.GetHashCode();
                if (this.TaxableLumpSum != null)
                    hashCode = hashCode * 59 + this.TaxableLumpSum.GetHashCode();
                if (this.NonTaxableLumpSum != null)
                    hashCode = hashCode * 59 + this.NonTaxableLumpSum.GetHashCode();
                // The pension tracing list is hashed the same way as the other lists.
                if (this.PensionTracingNumbers != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.PensionTracingNumbers);
                if (this.EmployerRBS != null)
                    hashCode = hashCode * 59 + this.EmployerRBS.GetHashCode();
                if (this.EmployeeRBS != null)
                    hashCode = hashCode * 59 + this.EmployeeRBS.GetHashCode();
                if (this.EmployerPRSA != null)
                    hashCode = hashCode * 59 + this.EmployerPRSA.GetHashCode();
                if (this.EmployeePRSA != null)
                    hashCode = hashCode * 59 + this.EmployeePRSA.GetHashCode();
                if (this.EmployeeRAC != null)
                    hashCode = hashCode * 59 + this.EmployeeRAC.GetHashCode();
                if (this.EmployeeAVC != null)
                    hashCode = hashCode * 59 + this.EmployeeAVC.GetHashCode();
                if (this.EmployeeASC != null)
                    hashCode = hashCode * 59 + this.EmployeeASC.GetHashCode();
                if (this.EmployerPEPP != null)
                    hashCode = hashCode * 59 + this.EmployerPEPP.GetHashCode();
                if (this.EmployeePEPP != null)
                    hashCode = hashCode * 59 + this.EmployeePEPP.GetHashCode();
                // The last list member. An empty list still contributes through ListHash.Of, while
                // a null one adds nothing.
                if (this.OtherPayments != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.OtherPayments);
                // Because lists and nested objects are held by reference, mutating them after the
                // payslip is placed in a hash set or dictionary changes this value and can make
                // the entry unreachable.
                return hashCode;
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // LineItemID (string) maxLength
            if(this.LineItemID != null && this.LineItemID.Length > 50)
            {
                // Validate is an iterator, so nothing runs until the results are enumerated, and
                // each enumeration repeats every check. All breaches are reported, not just the
                // first, and one member can fail both its length check and its pattern check. The
                // test is Length > 50, so 50 characters pass and 51 fail. It is an explicit
                // interface implementation, reachable only through IValidatableObject, for example
                // from System.ComponentModel.DataAnnotations.Validator.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for LineItemID, length must be less than 50.", new [] { "LineItemID" });
            }

            // LineItemID (string) minLength
            if(this.LineItemID != null && this.LineItemID.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for LineItemID, length must be greater than 0.", new [] { "LineItemID" });
            }

            // LineItemID (string) pattern
            Regex regexLineItemID = new Regex(@"^[A-Za-z0-9_\\-]*\z", RegexOptions.CultureInvariant);
            // In the verbatim pattern, \\ is a literal backslash and the trailing - is a literal
            // hyphen. The ^ and \z anchors make it cover the whole string. Letters, digits,
            // underscore, hyphen and backslash pass, and because of * the empty string passes too.
            // "AB-12_x" matches, while "AB 12" (a space) and "a.b" (a dot) fail. A null LineItemID
            // is skipped.
            if (this.LineItemID != null && false == regexLineItemID.Match(this.LineItemID).Success)
            {
                // Concatenating the Regex calls its ToString, which returns the pattern text, so
                // the message quotes the pattern exactly.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for LineItemID, must match a pattern of " + regexLineItemID, new [] { "LineItemID" });
            }

            // PreviousLineItemID (string) maxLength
            if(this.PreviousLineItemID != null && this.PreviousLineItemID.Length > 50)
            {
                // PreviousLineItemID is optional, so null passes every check. When set, it gets
                // the same 50-character limit as LineItemID.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PreviousLineItemID, length must be less than 50.", new [] { "PreviousLineItemID" });
            }

            // PreviousLineItemID (string) minLength
            if(this.PreviousLineItemID != null && this.PreviousLineItemID.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PreviousLineItemID, length must be greater than 0.", new [] { "PreviousLineItemID" });
            }

            // PreviousLineItemID (string) pattern
            Regex regexPreviousLineItemID = new Regex(@"^[A-Za-z0-9_\\-]*\z", RegexOptions.CultureInvariant);
            // The same anchored character set as LineItemID. For example, "prev_01" passes and
            // "prev#01" fails.
            if (this.PreviousLineItemID != null && false == regexPreviousLineItemID.Match(this.PreviousLineItemID).Success)
            {
                // The member name in the array lets a caller link this result to
                // PreviousLineItemID.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PreviousLineItemID, must match a pattern of " + regexPreviousLineItemID, new [] { "PreviousLineItemID" });
            }

            // EmployerReference (string) maxLength
            if(this.EmployerReference != null && this.EmployerReference.Length > 50)
            {
                // EmployerReference gets the same 50-character bound, so 50 characters pass and 51
                // fail.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerReference, length must be less than 50.", new [] { "EmployerReference" });
            }

            // EmployerReference (string) minLength
            if(this.EmployerReference != null && this.EmployerReference.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerReference, length must be greater than 0.", new [] { "EmployerReference" });
            }

            // EmployerReference (string) pattern
            Regex regexEmployerReference = new Regex(@"[A-Za-z0-9áéíóúÁÉÍÓÚ =_^,~!\/'@:;£€$#%&\""'<>\\\\.*()\\[\\]{}+-?|]*", RegexOptions.CultureInvariant);
            if (this.EmployerReference != null && false == regexEmployerReference.Match(this.EmployerReference).Success)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerReference, must match a pattern of " + regexEmployerReference, new [] { "EmployerReference" });
            }

            // RpnNumber (string) maxLength
            if(this.RpnNumber != null && this.RpnNumber.Length > 20)
            {
                // RpnNumber allows at most 20 characters, so 20 pass and 21 fail.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for RpnNumber, length must be less than 20.", new [] { "RpnNumber" });
            }

            // RpnNumber (string) minLength
            if(this.RpnNumber != null && this.RpnNumber.Length < 0)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for RpnNumber, length must be greater than 0.", new [] { "RpnNumber" });
            }

            // RpnNumber (string) pattern
            Regex regexRpnNumber = new Regex(@"^[A-Za-z0-9_\\-]*\z", RegexOptions.CultureInvariant);
            // The same anchored pattern as the line item IDs. For example, "RPN-0001" passes,
            // while "RPN 0001" fails on the space.
            if (this.RpnNumber != null && false == regexRpnNumber.Match(this.RpnNumber).Success)
            {
                // Reported under RpnNumber. A null RpnNumber gives no result here or in its length
                // check.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for RpnNumber, must match a pattern of " + regexRpnNumber, new [] { "RpnNumber" });
            }

            // TaxCredits (decimal) maximum
            if(this.TaxCredits > 999999999.99m)
            {
                // Comparing a null decimal? with a constant is false, so unset amounts are never
                // reported. For example, 999999999.99 passes and 1000000000.00 fails.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for TaxCredits, must be a value less than or equal to 999999999.99.", new [] { "TaxCredits" });
            }

            // TaxCredits (decimal) minimum
            if(this.TaxCredits < -999999999m)
            {
                // The lower bound has no fractional part, so the range is not symmetric:
                // -999999999.00 passes, but -999999999.01 and -999999999.99 fail.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for TaxCredits, must be a value greater than or equal to -999999999.", new [] { "TaxCredits" });
            }

            // GrossPay (decimal) maximum
            if(this.GrossPay > 999999999.99m)
            {
                // GrossPay is required by the public constructor but may be null on JSON-built
                // instances, and in that case neither bound reports anything.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for GrossPay, must be a value less than or equal to 999999999.99.", new [] { "GrossPay" });
            }

            // GrossPay (decimal) minimum
            if(this.GrossPay < -999999999m)
            {
                // Negative gross pay down to -999999999 is accepted.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for GrossPay, must be a value greater than or equal to -999999999.", new [] { "GrossPay" });
            }

            // PayForIncomeTax (decimal) maximum
            if(this.PayForIncomeTax > 999999999.99m)
            {
                // Checked on its own, with no comparison to GrossPay.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PayForIncomeTax, must be a value less than or equal to 999999999.99.", new [] { "PayForIncomeTax" });
            }

            // PayForIncomeTax (decimal) minimum
            if(this.PayForIncomeTax < -999999999m)
            {
                // The same lower bound as every other amount in this method.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PayForIncomeTax, must be a value greater than or equal to -999999999.", new [] { "PayForIncomeTax" });
            }

            // IncomeTaxPaid (decimal) maximum
            if(this.IncomeTaxPaid > 999999999.99m)
            {
                // IncomeTaxPaid is bounded alone. No check ties it to PayForIncomeTax.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for IncomeTaxPaid, must be a value less than or equal to 999999999.99.", new [] { "IncomeTaxPaid" });
            }

            // IncomeTaxPaid (decimal) minimum
            if(this.IncomeTaxPaid < -999999999m)
            {
                // Negative values, down to the shared floor, pass.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for IncomeTaxPaid, must be a value greater than or equal to -999999999.", new [] { "IncomeTaxPaid" });
            }

            // PayForEmployeePRSI (decimal) maximum
            if(this.PayForEmployeePRSI > 999999999.99m)
            {
                // The employee and employer PRSI pay figures are checked separately, each with the
                // same pair of bounds.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PayForEmployeePRSI, must be a value less than or equal to 999999999.99.", new [] { "PayForEmployeePRSI" });
            }

            // PayForEmployeePRSI (decimal) minimum
            if(this.PayForEmployeePRSI < -999999999m)
            {
                // The same floor of -999999999.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PayForEmployeePRSI, must be a value greater than or equal to -999999999.", new [] { "PayForEmployeePRSI" });
            }

            // PayForEmployerPRSI (decimal) maximum
            if(this.PayForEmployerPRSI > 999999999.99m)
            {
                // The same ceiling of 999999999.99.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PayForEmployerPRSI, must be a value less than or equal to 999999999.99.", new [] { "PayForEmployerPRSI" });
            }

            // PayForEmployerPRSI (decimal) minimum
            if(this.PayForEmployerPRSI < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PayForEmployerPRSI, must be a value greater than or equal to -999999999.", new [] { "PayForEmployerPRSI" });
            }

            // EmployeePRSIPaid (decimal) maximum
            if(this.EmployeePRSIPaid > 999999999.99m)
            {
                // An optional amount, so null gives no result. Set values use the shared bounds.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployeePRSIPaid, must be a value less than or equal to 999999999.99.", new [] { "EmployeePRSIPaid" });
            }

            // EmployeePRSIPaid (decimal) minimum
            if(this.EmployeePRSIPaid < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployeePRSIPaid, must be a value greater than or equal to -999999999.", new [] { "EmployeePRSIPaid" });
            }

            // EmployerPRSIPaid (decimal) maximum
            if(this.EmployerPRSIPaid > 999999999.99m)
            {
                // The same ceiling.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerPRSIPaid, must be a value less than or equal to 999999999.99.", new [] { "EmployerPRSIPaid" });
            }

            // EmployerPRSIPaid (decimal) minimum
            if(this.EmployerPRSIPaid < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerPRSIPaid, must be a value greater than or equal to -999999999.", new [] { "EmployerPRSIPaid" });
            }

            // PayForUSC (decimal) maximum
            if(this.PayForUSC > 999999999.99m)
            {
                // Required at construction, but treated like any other nullable amount here.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PayForUSC, must be a value less than or equal to 999999999.99.", new [] { "PayForUSC" });
            }

            // PayForUSC (decimal) minimum
            if(this.PayForUSC < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for PayForUSC, must be a value greater than or equal to -999999999.", new [] { "PayForUSC" });
            }

            // UscPaid (decimal) maximum
            if(this.UscPaid > 999999999.99m)
            {
                // The value is not compared with UscStatus, so an amount under EXEMPT is not
                // reported.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for UscPaid, must be a value less than or equal to 999999999.99.", new [] { "UscPaid" });
            }

            // UscPaid (decimal) minimum
            if(this.UscPaid < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for UscPaid, must be a value greater than or equal to -999999999.", new [] { "UscPaid" });
            }

            // LptDeducted (decimal) maximum
            if(this.LptDeducted > 999999999.99m)
            {
                // The same ceiling.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for LptDeducted, must be a value less than or equal to 999999999.99.", new [] { "LptDeducted" });
            }

            // LptDeducted (decimal) minimum
            if(this.LptDeducted < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for LptDeducted, must be a value greater than or equal to -999999999.", new [] { "LptDeducted" });
            }

            // GrossMedicalInsurance (decimal) maximum
            if(this.GrossMedicalInsurance > 999999999.99m)
            {
                // The same ceiling.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for GrossMedicalInsurance, must be a value less than or equal to 999999999.99.", new [] { "GrossMedicalInsurance" });
            }

            // GrossMedicalInsurance (decimal) minimum
            if(this.GrossMedicalInsurance < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for GrossMedicalInsurance, must be a value greater than or equal to -999999999.", new [] { "GrossMedicalInsurance" });
            }

            // ShareBasedRemuneration (decimal) maximum
            if(this.ShareBasedRemuneration > 999999999.99m)
            {
                // The same ceiling.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for ShareBasedRemuneration, must be a value less than or equal to 999999999.99.", new [] { "ShareBasedRemuneration" });
            }

            // ShareBasedRemuneration (decimal) minimum
            if(this.ShareBasedRemuneration < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for ShareBasedRemuneration, must be a value greater than or equal to -999999999.", new [] { "ShareBasedRemuneration" });
            }

            // TaxableBenefits (decimal) maximum
            if(this.TaxableBenefits > 999999999.99m)
            {
                // The same ceiling.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for TaxableBenefits, must be a value less than or equal to 999999999.99.", new [] { "TaxableBenefits" });
            }

            // TaxableBenefits (decimal) minimum
            if(this.TaxableBenefits < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for TaxableBenefits, must be a value greater than or equal to -999999999.", new [] { "TaxableBenefits" });
            }

            // TaxableLumpSum (decimal) maximum
            if(this.TaxableLumpSum > 999999999.99m)
            {
                // The taxable and non-taxable lump sums are bounded independently.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for TaxableLumpSum, must be a value less than or equal to 999999999.99.", new [] { "TaxableLumpSum" });
            }

            // TaxableLumpSum (decimal) minimum
            if(this.TaxableLumpSum < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for TaxableLumpSum, must be a value greater than or equal to -999999999.", new [] { "TaxableLumpSum" });
            }

            // NonTaxableLumpSum (decimal) maximum
            if(this.NonTaxableLumpSum > 999999999.99m)
            {
                // The same ceiling.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for NonTaxableLumpSum, must be a value less than or equal to 999999999.99.", new [] { "NonTaxableLumpSum" });
            }

            // NonTaxableLumpSum (decimal) minimum
            if(this.NonTaxableLumpSum < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for NonTaxableLumpSum, must be a value greater than or equal to -999999999.", new [] { "NonTaxableLumpSum" });
            }

            // EmployerRBS (decimal) maximum
            if(this.EmployerRBS > 999999999.99m)
            {
                // The contribution amounts from here on use the same two bounds. No totals across
                // them are checked.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerRBS, must be a value less than or equal to 999999999.99.", new [] { "EmployerRBS" });
            }

            // EmployerRBS (decimal) minimum
            if(this.EmployerRBS < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerRBS, must be a value greater than or equal to -999999999.", new [] { "EmployerRBS" });
            }

            // EmployeeRBS (decimal) maximum
            if(this.EmployeeRBS > 999999999.99m)
            {
                // The same ceiling.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployeeRBS, must be a value less than or equal to 999999999.99.", new [] { "EmployeeRBS" });
            }

            // EmployeeRBS (decimal) minimum
            if(this.EmployeeRBS < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployeeRBS, must be a value greater than or equal to -999999999.", new [] { "EmployeeRBS" });
            }

            // EmployerPRSA (decimal) maximum
            if(this.EmployerPRSA > 999999999.99m)
            {
                // The same ceiling.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerPRSA, must be a value less than or equal to 999999999.99.", new [] { "EmployerPRSA" });
            }

            // EmployerPRSA (decimal) minimum
            if(this.EmployerPRSA < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerPRSA, must be a value greater than or equal to -999999999.", new [] { "EmployerPRSA" });
            }

            // EmployeePRSA (decimal) maximum
            if(this.EmployeePRSA > 999999999.99m)
            {
                // The same ceiling.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployeePRSA, must be a value less than or equal to 999999999.99.", new [] { "EmployeePRSA" });
            }

            // EmployeePRSA (decimal) minimum
            if(this.EmployeePRSA < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployeePRSA, must be a value greater than or equal to -999999999.", new [] { "EmployeePRSA" });
            }

            // EmployeeRAC (decimal) maximum
            if(this.EmployeeRAC > 999999999.99m)
            {
                // The same ceiling.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployeeRAC, must be a value less than or equal to 999999999.99.", new [] { "EmployeeRAC" });
            }

            // EmployeeRAC (decimal) minimum
            if(this.EmployeeRAC < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployeeRAC, must be a value greater than or equal to -999999999.", new [] { "EmployeeRAC" });
            }

            // EmployeeAVC (decimal) maximum
            if(this.EmployeeAVC > 999999999.99m)
            {
                // The same ceiling.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployeeAVC, must be a value less than or equal to 999999999.99.", new [] { "EmployeeAVC" });
            }

            // EmployeeAVC (decimal) minimum
            if(this.EmployeeAVC < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployeeAVC, must be a value greater than or equal to -999999999.", new [] { "EmployeeAVC" });
            }

            // EmployeeASC (decimal) maximum
            if(this.EmployeeASC > 999999999.99m)
            {
                // The same ceiling.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployeeASC, must be a value less than or equal to 999999999.99.", new [] { "EmployeeASC" });
            }

            // EmployeeASC (decimal) minimum
            if(this.EmployeeASC < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployeeASC, must be a value greater than or equal to -999999999.", new [] { "EmployeeASC" });
            }

            // EmployerPEPP (decimal) maximum
            if(this.EmployerPEPP > 999999999.99m)
            {
                // The same ceiling.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerPEPP, must be a value less than or equal to 999999999.99.", new [] { "EmployerPEPP" });
            }

            // EmployerPEPP (decimal) minimum
            if(this.EmployerPEPP < -999999999m)
            {
                // The same floor.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployerPEPP, must be a value greater than or equal to -999999999.", new [] { "EmployerPEPP" });
            }

            // EmployeePEPP (decimal) maximum
            if(this.EmployeePEPP > 999999999.99m)
            {
                // The same ceiling.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployeePEPP, must be a value less than or equal to 999999999.99.", new [] { "EmployeePEPP" });
            }

            // EmployeePEPP (decimal) minimum
            if(this.EmployeePEPP < -999999999m)
            {
                // The last range check. Members such as PayPeriod, the dates and the lists get no
                // checks in this method.
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Invalid value for EmployeePEPP, must be a value greater than or equal to -999999999.", new [] { "EmployeePEPP" });
            }

            // This ends the sequence. When no check fired, enumeration yields nothing, which
            // DataAnnotations validation treats as success.
            yield break;
        }
    }
}
