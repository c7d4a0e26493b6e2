namespace Belvovan.BrightPay.Cloud.Data
{
    /// <summary>
    /// Indicates when the BrightPay Cloud document should be available to share with Self Service employees.
    /// </summary>
    public enum CloudDocumentAvailability
    {
        /// <summary>
        /// Values are fixed integers, so existing stored or transmitted settings keep their meaning
        /// only if these numbers stay unchanged.
        /// </summary>
        WhenReady = 0,
        OnRelevantDate = 1,
        BeforeRelevantDate = 2,
        AfterRelevantDate = 3
    }
}
