/*
 * Paternity leave for adoption, anchored to a matching week.
 */
using System;

namespace Belvovan.UK.Workings {
    public interface IPaternityLeaveForAdoption : IParentingLeave {
        DateTime MatchingWeek { get; }
    }
}
