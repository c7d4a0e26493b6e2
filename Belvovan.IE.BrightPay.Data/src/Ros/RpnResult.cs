/*
 * Describes one RPN as it arrives in JSON and derives working values from it. Each date setter
 * passes its value through RosSubmission.DeconvertDateForEnvironment. The basis and USC status
 * strings become a CalculationBasis and an exemption flag, and the ordered USC bands yield up to
 * three annual cut-off points. GetUscCutOffPoint reads bands by their position in UscRates, not by
 * their Index field, and decides when a zero cut-off means a band has no upper limit.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Belvovan.IE.BrightPay.Data.Ros
{
    public class RpnResult
    {
        /// <summary>
        /// These backing fields hold values already deconverted by the setters; properties absent
        /// from the reply leave them at default(DateTime).
        /// </summary>
        private DateTime _issueDate;
        private DateTime _effectiveDate;
        private DateTime _endDate;

        [JsonProperty(PropertyName = "rpnNumber")]
        [JsonConverter(typeof(JsonEmptyOrWhiteSpaceToNullStringConverter))]
        public string RpnNumber { get; set; }

        [JsonProperty(PropertyName = "employeeID")]
        public EmployeeIdResult EmployeeId { get; set; }

        [JsonProperty(PropertyName = "rpnIssueDate")]
        public DateTime IssueDate
        {
            get { return _issueDate; }
            set { _issueDate = RosSubmission.DeconvertDateForEnvironment(value); }
        }

        [JsonProperty(PropertyName = "employerReference")]
        [JsonConverter(typeof(JsonEmptyOrWhiteSpaceToNullStringConverter))]
        public string EmployerReference { get; set; }

        [JsonProperty(PropertyName = "name")]
        public EmployeeNameResult Name { get; set; }

        [JsonProperty(PropertyName = "previousEmployeePPSN")]
        [JsonConverter(typeof(JsonEmptyOrWhiteSpaceToNullStringConverter))]
        public string PreviousPpsNumber { get; set; }

        [JsonProperty(PropertyName = "effectiveDate")]
        public DateTime EffectiveDate
        {
            get { return _effectiveDate; }
            set { _effectiveDate = RosSubmission.DeconvertDateForEnvironment(value); }
        }

        [JsonProperty(PropertyName = "endDate")]
        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = RosSubmission.DeconvertDateForEnvironment(value); }
        }

        [JsonProperty(PropertyName = "incomeTaxCalculationBasis")]
        [JsonConverter(typeof(JsonEmptyOrWhiteSpaceToNullStringConverter))]
        public string IncomeTaxCalculationBasis { get; set; }

        [JsonProperty(PropertyName = "exclusionOrder")]
        public bool HasExclusionOrder { get; set; }

        [JsonProperty(PropertyName = "statePensionCont")]
        public bool IsEarlyStatePension { get; set; }

        [JsonProperty(PropertyName = "yearlyTaxCredits")]
        public decimal AnnualTaxCredits { get; set; }

        [JsonProperty(PropertyName = "taxRates")]
        public List<TaxRateResult> TaxRates { get; set; }

        [JsonProperty(PropertyName = "payForIncomeTaxToDate")]
        public decimal PreviousEmploymentPayeablePay { get; set; }

        [JsonProperty(PropertyName = "incomeTaxDeductedToDate")]
        public decimal PreviousEmploymentPaye { get; set; }

        [JsonProperty(PropertyName = "uscStatus")]
        [JsonConverter(typeof(JsonEmptyOrWhiteSpaceToNullStringConverter))]
        public string UscStatus { get; set; }

        [JsonProperty(PropertyName = "uscRates")]
        public List<UscRateResult> UscRates { get; set; }

        [JsonProperty(PropertyName = "payForUSCToDate")]
        public decimal PreviousEmploymentUscablePay { get; set; }

        [JsonProperty(PropertyName = "uscDeductedToDate")]
        public decimal PreviousEmploymentUsc { get; set; }

        [JsonProperty(PropertyName = "lptToDeduct")]
        public decimal LptToDeduct { get; set; }

        [JsonProperty(PropertyName = "prsiExempt")]
        public bool IsPrsiExempt { get; set; }

        [JsonProperty(PropertyName = "prsiClass")]
        [JsonConverter(typeof(JsonEmptyOrWhiteSpaceToNullStringConverter))]
        public string PrsiSubclassName { get; set; }

        [JsonProperty(PropertyName = "employmentCessationDate")]
        public DateTime? EmploymentCessationDate { get; set; }

        /// <summary>
        /// The first point is never null: a missing list, an empty list or a null first cut-off all
        /// give 0.
        /// </summary>
        internal decimal GetUscCutOffPoint1()
        {
            return GetUscCutOffPoint(1) ?? decimal.Zero;
        }

        internal decimal? GetUscCutOffPoint2()
        {
            return GetUscCutOffPoint(2);
        }

        internal decimal? GetUscCutOffPoint3()
        {
            return GetUscCutOffPoint(3);
        }
        
        /// <summary>
        /// Band n is UscRates[n - 1]; index 1 is handled on its own, and indexes below 1 throw
        /// ArgumentException.
        /// </summary>
        private decimal? GetUscCutOffPoint(int index)
        {
            if (index < 1)
            {
                throw new ArgumentException("Value must be 1 or greater.", "index");
            }

            if (index == 1)
            {
                return UscRates != null && UscRates.Count > 0 ? (UscRates[0].AnnualCutOff ?? decimal.Zero) : decimal.Zero;
            }

            // A band beyond the end of the list, or a missing list, gives null.
            var uscRate = UscRates != null && UscRates.Count >= index ? UscRates[index - 1] : null;
            if (uscRate == null)
            {
                return null;
            }

            // A zero cut-off with a positive rate counts as an open top band and gives null when
            // it is the last band or the next band's rate is 0; if the next band has a non-zero
            // rate, 0 is returned. E.g. rates 0.5, 2, 4.5 with cut-offs 12000, 20000, 0 give
            // points 12000, 20000 and null.
            if (uscRate.AnnualCutOff == decimal.Zero)
            {
                if (uscRate.Rate > decimal.Zero)
                {
                    if (UscRates.Count == index || UscRates[index].Rate == decimal.Zero)
                    {
                        return null;
                    }
                }
                else if (uscRate.Rate == decimal.Zero)
                {
                    // A zero cut-off with a zero rate is an unused band and gives null.
                    return null;
                }
            }

            // A null cut-off also reaches this line and is returned as null, because null does not
            // equal zero.
            return uscRate.AnnualCutOff;
        }

        /// <summary>
        /// Only CUMULATIVE, in any letter case, gives Cumulative; null, empty or any other text
        /// falls back to WeekOne.
        /// </summary>
        internal CalculationBasis CalculationBasis
        {
            get
            {
                return string.Equals(IncomeTaxCalculationBasis, "CUMULATIVE", StringComparison.OrdinalIgnoreCase)
                    ? CalculationBasis.Cumulative
                    : CalculationBasis.WeekOne;
            }
        }

        /// <summary>
        /// An exclusion order makes the employee exempt whatever uscStatus says; otherwise only
        /// EXEMPT, in any letter case, does.
        /// </summary>
        internal bool IsExemptFromUsc
        {
            get { return HasExclusionOrder || string.Equals(UscStatus, "EXEMPT", StringComparison.OrdinalIgnoreCase); }
        }

        public class TaxRateResult
        {
            [JsonProperty(PropertyName = "index")]
            public int Index { get; set; }

            [JsonProperty(PropertyName = "taxRatePercent")]
            public decimal Rate { get; set; }

            [JsonProperty(PropertyName = "yearlyRateCutOff")]
            public decimal? AnnualCutOff { get; set; }
        }

        /// <summary>
        /// GetUscCutOffPoint picks bands by list position and ignores Index; it treats a null
        /// AnnualCutOff differently from 0.
        /// </summary>
        public class UscRateResult
        {
            [JsonProperty(PropertyName = "index")]
            public int Index { get; set; }

            [JsonProperty(PropertyName = "uscRatePercent")]
            public decimal Rate { get; set; }

            [JsonProperty(PropertyName = "yearlyUSCRateCutOff")]
            public decimal? AnnualCutOff { get; set; }
        }
    }
}
