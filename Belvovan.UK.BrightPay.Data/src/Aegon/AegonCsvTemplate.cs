namespace Belvovan.UK.BrightPay.Data.Aegon
{
    /// <summary>
    /// Arc is 0, so a default or unset value selects the Arc layout.
    /// </summary>
    public enum AegonCsvTemplate
    {
        //
        // Summary:
        //     Uses Arc CSV template.
        Arc = 0,
        //
        // Summary:
        //     Uses SmartEnrol CSV template.
        SmartEnrol = 1,
    }
}
