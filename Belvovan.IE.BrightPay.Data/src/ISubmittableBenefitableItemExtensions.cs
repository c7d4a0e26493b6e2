using System;

namespace Belvovan.IE.BrightPay.Data
{
    public static class ISubmittableBenefitableItemExtensions
    {
        /// <summary>
        /// An item never submitted yet.
        /// </summary>
        public static bool IsUnsent(this ISubmittableBenefitableItem item)
        {
            return !item.OriginalDateSubmitted.HasValue;
        }

        /// <summary>
        /// Records a submission: the first date is kept, the most recent date and method are replaced.
        /// </summary>
        public static void MarkAsSent(this ISubmittableBenefitableItem item, DateTime dateTime, BenefitableItemSubmissionMethod method)
        {
            if (!item.OriginalDateSubmitted.HasValue)
            {
                item.OriginalDateSubmitted = dateTime;
            }

            item.MostRecentDateSubmitted = dateTime;
            item.MostRecentSubmissionMethod = method;
        }
    }
}
