namespace Belvovan.UK.Workings {
    /// <summary>
    /// Named NI earnings thresholds, including the per-scheme upper secondary thresholds, plus
    /// Unliable and Marginal markers.
    /// </summary>
    public enum NicEarningsLimit {
        Unliable,
        LowerEarningsLimit,
        PrimaryThreshold,
        UpperEarningsLimit,
        SecondaryThreshold,
        UpperSecondaryThreshold,
        ApprenticeUpperSecondaryThreshold,
        FreeportUpperSecondaryThreshold,
        InvestmentZoneUpperSecondaryThreshold,
        VeteransUpperSecondaryThreshold,
        Marginal,
    }
}
