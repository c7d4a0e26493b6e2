namespace Belvovan.IE.Payroll._2014 {
    /// <summary>
    /// Value 2 means TwoPointFivePercent in this year, whereas in earlier years it meant
    /// FivePercent, so a stored 2 depends on the year.
    /// </summary>
    public enum PrdCalculationMethod {
        /// <summary>The employee is not to pay PRD.</summary>
        NotApplicable = 0,
        /// <summary>Calculate PRD at the standard rate of 2.75% of gross pay.</summary>
        Standard = 1,
        /// <summary>Calculate PRD at the rate of 2.5% up to an annual limit of €4,394.</summary>
        TwoPointFivePercent = 2,
        /// <summary>Calculate PRD at the rate of 10% up to an annual limit of €4,394.</summary>
        TenPercent = 3,
        /// <summary>
        /// No rate or limit description is given for this member.
        /// </summary>
        TenPointFivePercent = 4,
    }
}
