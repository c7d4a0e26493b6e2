/*
 * Defines the JSON body for one payslip in a PSR submission, with wire names fixed by the
 * JsonProperty attributes and nested types for repeated items. Employee details reuse
 * EmployeeIdResult, EmployeeNameResult and EmployeeAddressResult, so their setter rules apply
 * while a payslip is built. Unlike the response types, its strings have no converter and its
 * DateTime properties have no environment adjustment, so values are written as assigned.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Belvovan.IE.BrightPay.Data.Ros
{
  public class PsrPayslipRequest
  {
    [JsonProperty( PropertyName = "lineItemID" )]
    public string LineItemId { get; set; }

    [JsonProperty( PropertyName = "previousLineItemID" )]
    public string PreviousLineItemId { get; set; }

    /// <summary>
    /// As an EmployeeIdResult, assigning EmploymentId under Pit or PitPreviousYear turns an exact
    /// "0" into null before it is serialized.
    /// </summary>
    [JsonProperty( PropertyName = "employeeID" )]
    public EmployeeIdResult EmployeeId { get; set; }

    [JsonProperty( PropertyName = "employerReference" )]
    public string EmployerReference { get; set; }

    /// <summary>
    /// EmployeeNameResult passes names through ToNameCase when they are set, so the serialized
    /// casing can differ from what the caller supplied.
    /// </summary>
    [JsonProperty( PropertyName = "name" )]
    public EmployeeNameResult EmployeeName { get; set; }

    [JsonProperty( PropertyName = "address" )]
    public EmployeeAddressResult Address { get; set; }

    /// <summary>
    /// The nullable dates, flags and amounts in this class can be left null when they don't apply.
    /// </summary>
    [JsonProperty( PropertyName = "dateOfBirth" )]
    public DateTime? DateOfBirth { get; set; }

    [JsonProperty( PropertyName = "startDate" )]
    public DateTime? StartDate { get; set; }

    [JsonProperty( PropertyName = "leaveDate" )]
    public DateTime? LeaveDate { get; set; }

    [JsonProperty( PropertyName = "director" )]
    public string Directorship { get; set; }

    [JsonProperty( PropertyName = "shadowPayroll" )]
    public bool? IsShadowPayroll { get; set; }

    [JsonProperty( PropertyName = "payFrequency" )]
    public string PayFrequency { get; set; }

    [JsonProperty( PropertyName = "numberOfPayPeriods" )]
    public int? NumberOfPayPeriods { get; set; }

    [JsonProperty( PropertyName = "rpnNumber" )]
    public int? RpnNumber { get; set; }

    [JsonProperty( PropertyName = "taxCredits" )]
    public decimal? TaxCredits { get; set; }

    [JsonProperty( PropertyName = "taxRates" )]
    public List<PsrTaxRate> TaxRates { get; set; }
    /// <summary>
    /// Pairs an index with a rate cut-off amount as one item of the taxRates array.
    /// </summary>
    public class PsrTaxRate
    {
      [JsonProperty( PropertyName = "index" )]
      public int Index { get; set; }

      [JsonProperty( PropertyName = "rateCutOff" )]
      public decimal CutOffPoint { get; set; }
    }

    [JsonProperty( PropertyName = "incomeTaxCalculationBasis" )]
    public string CalculationBasis { get; set; }

    [JsonProperty( PropertyName = "exclusionOrder" )]
    public bool? HasExclusionOrder { get; set; }

    /// <summary>
    /// PayDate is not nullable, so it is always written, and a payslip built without setting it
    /// sends DateTime.MinValue.
    /// </summary>
    [JsonProperty( PropertyName = "payDate" )]
    public DateTime PayDate { get; set; }

    /// <summary>
    /// GrossPay, TaxablePay, Tax and the two PRSI pay bases are plain decimals, so an unset one is
    /// written as 0 rather than null.
    /// </summary>
    [JsonProperty( PropertyName = "grossPay" )]
    public decimal GrossPay { get; set; }

    [JsonProperty( PropertyName = "payForIncomeTax" )]
    public decimal TaxablePay { get; set; }

    [JsonProperty( PropertyName = "incomeTaxPaid" )]
    public decimal Tax { get; set; }

    [JsonProperty( PropertyName = "payForEmployeePRSI" )]
    public decimal EmployeePrsiablePay { get; set; }

    [JsonProperty( PropertyName = "payForEmployerPRSI" )]
    public decimal EmployerPrsiablePay { get; set; }

    [JsonProperty( PropertyName = "prsiExempt" )]
    public bool? IsPrsiExempt { get; set; }

    [JsonProperty( PropertyName = "prsiExemptionReason" )]
    public string PrsiExemptionReason { get; set; }

    [JsonProperty( PropertyName = "prsiClassDetails" )]
    public List<PsrPrsiClass> PrsiClasses { get; set; }
    /// <summary>
    /// Each item pairs a PRSI class string with an optional count of insurable weeks.
    /// </summary>
    public class PsrPrsiClass
    {
      [JsonProperty( PropertyName = "prsiClass" )]
      public string Class { get; set; }

      [JsonProperty( PropertyName = "insurableWeeks" )]
      public int? InsurableWeeks { get; set; }
    }

    [JsonProperty( PropertyName = "employeePRSIPaid" )]
    public decimal? EmployeePrsi { get; set; }

    [JsonProperty( PropertyName = "employerPRSIPaid" )]
    public decimal? EmployerPrsi { get; set; }

    /// <summary>
    /// UscablePay is a plain decimal like the other pay bases, while the USC amount paid below is
    /// nullable.
    /// </summary>
    [JsonProperty( PropertyName = "payForUSC" )]
    public decimal UscablePay { get; set; }

    [JsonProperty( PropertyName = "uscStatus" )]
    public string UscStatus { get; set; }

    [JsonProperty( PropertyName = "uscPaid" )]
    public decimal? Usc { get; set; }

    [JsonProperty( PropertyName = "lptDeducted" )]
    public decimal? Lpt { get; set; }

    [JsonProperty( PropertyName = "grossMedicalInsurance" )]
    public decimal? MedicalInsurance { get; set; }

    [JsonProperty( PropertyName = "shareBasedRemuneration" )]
    public decimal? ShareBasedRemuneration { get; set; }

    [JsonProperty( PropertyName = "taxableBenefits" )]
    public decimal? TaxableBenefits { get; set; }

    [JsonProperty( PropertyName = "taxableLumpSum" )]
    public decimal? TaxableLumpSum { get; set; }

    [JsonProperty( PropertyName = "nonTaxableLumpSum" )]
    public decimal? NonTaxableLumpSum { get; set; }

    [JsonProperty( PropertyName = "pensionTracingNumbers" )]
    public List<PsrPensionTracingNumber> PensionTracingNumbers { get; set; }

    /// <summary>
    /// Wraps each tracing number in an object keyed pensionTracingNumber, so the array holds
    /// objects rather than bare strings.
    /// </summary>
    public class PsrPensionTracingNumber
    {
      [JsonProperty( PropertyName = "pensionTracingNumber" )]
      public string Value { get; set; }
    }

    /// <summary>
    /// The pension contribution amounts that follow are all nullable and independent of each other;
    /// none is derived from another here.
    /// </summary>
    [JsonProperty( PropertyName = "employerRBS" )]
    public decimal? EmployerRbs { get; set; }

    [JsonProperty( PropertyName = "employeeRBS" )]
    public decimal? EmployeeRbs { get; set; }

    [JsonProperty( PropertyName = "employerPRSA" )]
    public decimal? EmployerPrsa { get; set; }

    [JsonProperty( PropertyName = "employeePRSA" )]
    public decimal? EmployeePrsa { get; set; }

    [JsonProperty( PropertyName = "employeeRAC" )]
    public decimal? EmployeeRac { get; set; }

    [JsonProperty( PropertyName = "employeeAVC" )]
    public decimal? EmployeeAvc { get; set; }

    [JsonProperty( PropertyName = "employeeASC" )]
    public decimal? EmployeeAsc { get; set; }

    [JsonProperty( PropertyName = "employerPEPP" )]
    public decimal? EmployerPepp { get; set; }

    [JsonProperty( PropertyName = "employeePEPP" )]
    public decimal? EmployeePepp { get; set; }

    [JsonProperty( PropertyName = "otherPayments" )]
    public List<PsrOtherPayment> OtherPayments { get; set; }

    /// <summary>
    /// Each other payment is a code with a non-nullable value, so a listed payment always carries
    /// an amount, 0 if it was never set.
    /// </summary>
    public class PsrOtherPayment
    {
      [JsonProperty( PropertyName = "paymentCode" )]
      public string PaymentCode { get; set; }

      [JsonProperty( PropertyName = "paymentValue" )]
      public decimal PaymentValue { get; set; }
    }
  }
}
