/*
 * A one-off benefitable item that can be submitted. It records the first and latest submission
 * dates and method, and extends the after-added and after-deleted notification interfaces.
 */
using System;
namespace Belvovan.IE.BrightPay.Data
{
    public interface ISubmittableBenefitableItem : IOneOffBenefitableItem, IBenefitableItem, IEmployeeItem, IEntity,
        INotifyAfterAdded, INotifyAfterDeleted
    {
        bool IsSubmittable { get; }
        DateTime? OriginalDateSubmitted { get; set; }
        DateTime? MostRecentDateSubmitted { get; set; }
        BenefitableItemSubmissionMethod? MostRecentSubmissionMethod { get; set; }
        decimal Value { get; }
    }
}
