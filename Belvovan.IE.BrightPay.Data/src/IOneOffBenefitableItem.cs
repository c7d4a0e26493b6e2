/*
 * A benefitable employee item tied to one required, non-null Date.
 */
using System;
using Belvovan.IE.Workings;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IOneOffBenefitableItem : IBenefitableItem, IEmployeeItem, IEntity
    {
        DateTime Date { get; set; }
    }
}
