/*
 * Operator lists the comparisons a report filter can apply to a column, and OrderDirection sets
 * the sort order of a selected column.
 */
namespace Belvovan.UK.BrightPay.UI.Analysis2
{
    public enum Operator
    {
        HasAValue,
        DoesNotHaveAValue,
        Is,
        IsNot,
        IsGreaterThan,
        IsGreaterThanOrEqualTo,
        IsLessThan,
        IsLessThanOrEqualTo,
        Contains,
        DoesNotContain,
        BeginsWith,
        DoesNotBeginWith,
        EndsWith,
        DoesNotEndWith,
        IsAfter,
        IsOnOrAfter,
        IsBefore,
        IsOnOrBefore
    }

    public enum OrderDirection
    {
        Ascending,
        Descending
    }
}
