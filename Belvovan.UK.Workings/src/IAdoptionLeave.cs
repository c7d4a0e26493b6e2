/*
 * Parenting leave whose earnings are tied to an adoption matching week.
 */
using System;

namespace Belvovan.UK.Workings {
    public interface IAdoptionLeave : IParentingLeave {
        DateTime MatchingWeek { get; }
    }
}
