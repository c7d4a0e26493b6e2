/*
 * Maternity leave, with earnings anchored to a qualifying week.
 */
using System;

namespace Belvovan.UK.Workings {
    public interface IMaternityLeave : IParentingLeave {
        DateTime QualifyingWeek { get; }
    }
}
