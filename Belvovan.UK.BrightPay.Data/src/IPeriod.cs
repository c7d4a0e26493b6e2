using System;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A pay period or a tax period: what a contributions submission covers.
    /// </summary>
    public interface IPeriod
    {
        IPeriodType Type { get; }
        int Number { get; }
        DateTime StartDate { get; }
        DateTime EndDate { get; }
    }

    public partial class Period : IPeriod
    {
        IPeriodType IPeriod.Type => Type;
    }
}
