namespace Belvovan.IE.Payroll._2012 {
    /// <summary>
    /// Numeric values are fixed and may be persisted, so keep them stable.
    /// </summary>
    public enum PrdCalculationMethod {
        /// <summary>The employee is not to pay PRD.</summary>
        NotApplicable = 0,
        /// <summary>Calculate PRD at the standard rate of 2.75% of gross pay.</summary>
        Standard = 1,
        /// <summary>Calculate PRD at the rate of 5% up to an annual limit of €2,195.</summary>
        FivePercent = 2,
        /// <summary>Calculate PRD at the rate of 10% up to an annual limit of €4,394.</summary>
        TenPercent = 3,
        /// <summary>
        /// No rate description is given for this member.
        /// </summary>
        TenPointFivePercent = 4,
    }
}
