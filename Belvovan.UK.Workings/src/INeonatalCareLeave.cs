/*
 * Neonatal care leave, with earnings anchored to a qualifying week.
 */
using System;

namespace Belvovan.UK.Workings {
    public interface INeonatalCareLeave : IParentingLeave {
        DateTime QualifyingWeek { get; }
    }
}
