namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// How a step-by-step instruction value is shown.
    /// </summary>
    public enum StepByStepInstructionValueFormat
    {
        String,
        N,
        N02,
        Monetary,
        Percentage,
        Date,
        NumberDecimal3DecimalPlaces,
        Percent2DecimalPlaces
    }
}
