/*
 * Parental bereavement leave, with earnings anchored to a qualifying week.
 */
using System;

namespace Belvovan.UK.Workings {
    public interface IParentalBereavementLeave : IParentingLeave {
        DateTime QualifyingWeek { get; }
    }
}
