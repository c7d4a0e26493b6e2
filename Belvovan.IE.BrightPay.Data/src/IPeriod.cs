/*
 * A pay period with its type, date range, number and first and last flags.
 */
using System;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IPeriod
    {
        IPeriodType Type { get; }
        DateTime StartDate { get; }
        DateTime EndDate { get; }
        int Number { get; }
        bool IsFirst { get; }
        bool IsLast { get; }
    }
}
