namespace Belvovan.IE.BrightPay.Data
{
    public partial class PieceRate
    {
        /// <summary>
        /// What a number of units of the piece rate is called: the singular form for one unit, else the
        /// plural form; the name stands for both unless overridden.
        /// </summary>
        public string GetName(decimal units)
        {
            return units == 1m
                ? (string.IsNullOrEmpty(OverridingSingularForm) ? Name : OverridingSingularForm)
                : (string.IsNullOrEmpty(OverridingPluralForm) ? Name : OverridingPluralForm);
        }
    }
}
