/*
 * Flags enum of use kinds; Default combines 1, 2 and 4 into 7, leaving
 * InstantiatedNoFixedConstructorSignature (8) out.
 */
using System;

namespace Belvovan.UK.BrightPay.Data.Annotations
{
    [Flags]
    public enum ImplicitUseKindFlags
    {
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        Access = 1,

        Assign = 2,

        InstantiatedWithFixedConstructorSignature = 4,

        InstantiatedNoFixedConstructorSignature = 8
    }
}
