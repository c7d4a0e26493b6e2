namespace Belvovan.IE.Payroll._2013 {
    /// <summary>
    /// Numeric values are fixed and may be persisted, so keep them stable.
    /// </summary>
    public enum PrdCalculationMethod {
        /// <summary>The employee is not to pay PRD.</summary>
        NotApplicable = 0,
        /// <summary>Calculate PRD at the standard rate.</summary>
        Standard = 1,
        /// <summary>
        /// No rate or limit description is given for this member.
        /// </summary>
        FivePercent = 2,
        TenPercent = 3,
        TenPointFivePercent = 4,
    }
}
