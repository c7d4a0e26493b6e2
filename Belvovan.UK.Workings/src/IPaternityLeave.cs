/*
 * Paternity leave, with earnings anchored to a qualifying week.
 */
using System;

namespace Belvovan.UK.Workings {
    public interface IPaternityLeave : IParentingLeave {
        DateTime QualifyingWeek { get; }
    }
}
