/*
 * Extension helpers for the report filter enums. GetDefaultOperator picks the operator a new
 * filter starts with for a column's data type. GetFriendlyName turns an Operator into the
 * lower-case phrase shown to the user.
 */
using System;
using System.Linq;

namespace Belvovan.UK.BrightPay.UI.Analysis2
{
    public static class Extensions
    {
        /// <summary>
        /// String columns default to a substring match; every other data type, including dates,
        /// currency and references, defaults to equality.
        /// </summary>
        public static Operator GetDefaultOperator(this DataType dataType)
        {
            if (dataType == DataType.String)
                return Operator.Contains;
            return Operator.Is;
        }

        /// <summary>
        /// Each Operator member has its own phrase. Any value outside the enum, such as an integer
        /// cast to Operator, falls through every test and gives null, so callers that show the
        /// result must handle null.
        /// </summary>
        public static string GetFriendlyName(this Operator @operator)
        {
            if (@operator == Operator.BeginsWith)
                return "begins with";
            if (@operator == Operator.Contains)
                return "contains";
            if (@operator == Operator.DoesNotBeginWith)
                return "does not begin with";
            if (@operator == Operator.DoesNotContain)
                return "does not contain";
            if (@operator == Operator.DoesNotEndWith)
                return "does not end with";
            if (@operator == Operator.EndsWith)
                return "ends with";
            if (@operator == Operator.HasAValue)
                return "has a value";
            if (@operator == Operator.DoesNotHaveAValue)
                return "does not have a value";
            if (@operator == Operator.Is)
                return "is";
            if (@operator == Operator.IsAfter)
                return "is after";
            if (@operator == Operator.IsBefore)
                return "is before";
            if (@operator == Operator.IsGreaterThan)
                return "is greater than";
            if (@operator == Operator.IsGreaterThanOrEqualTo)
                return "is greater than or equal to";
            if (@operator == Operator.IsLessThan)
                return "is less than";
            if (@operator == Operator.IsLessThanOrEqualTo)
                return "is less than or equal to";
            if (@operator == Operator.IsNot)
                return "is not";
            if (@operator == Operator.IsOnOrAfter)
                return "is on or after";
            if (@operator == Operator.IsOnOrBefore)
                return "is on or before";
            return null;
        }
    }
}
