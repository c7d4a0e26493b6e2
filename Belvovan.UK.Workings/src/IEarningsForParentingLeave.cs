using System;


namespace Belvovan.UK.Workings
{


    /// <summary>
    /// Denotes earnings eligible for Statutory Parental Leave.
    /// </summary>
    public interface IEarningsForParentingLeave
    {

        /// <summary>
        /// Earnings figure counted toward statutory parental leave pay.
        /// </summary>
        decimal Amount { get; }

        /// <summary>
        /// Date these earnings were paid.
        /// </summary>
        DateTime Date { get; }

    }

}
