/*
 * A benefit-giving employee item over a date range, where either StartDate or EndDate may be null.
 */
using System;
using System.Data.Entity;
using Belvovan.IE.Workings;
using Belvovan.Utilities;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IAnnualBenefitableItem : IBenefitableItem, IEmployeeItem, IEntity
    {
        DateTime? StartDate { get; set; }
        DateTime? EndDate { get; set; }
    }
}
