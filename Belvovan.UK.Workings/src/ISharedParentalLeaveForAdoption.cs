/*
 * Shared parental leave for adoption, anchored to a matching week.
 */
using System;

namespace Belvovan.UK.Workings {
    public interface ISharedParentalLeaveForAdoption : IParentingLeave {
        DateTime MatchingWeek { get; }
    }
}
