/*
 * Shared parental leave, anchored to a qualifying week.
 */
using System;

namespace Belvovan.UK.Workings {
    public interface ISharedParentalLeave : IParentingLeave {
        DateTime QualifyingWeek { get; }
    }
}
