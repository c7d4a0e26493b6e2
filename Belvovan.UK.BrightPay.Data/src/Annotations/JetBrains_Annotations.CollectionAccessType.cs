/*
 * Flags enum; UpdatedContent equals 6, combining ModifyExistingContent (2) with bit 4.
 */
using System;

namespace Belvovan.UK.BrightPay.Data.Annotations
{
    [Flags]
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1 << 0,
        ModifyExistingContent = 1 << 1,
        UpdatedContent = ModifyExistingContent | 4
    }
}
