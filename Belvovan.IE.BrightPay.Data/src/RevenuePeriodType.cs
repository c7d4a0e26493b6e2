/*
 * Plain settable record pairing a 64-bit identifier with a name.
 */
using System;

namespace Belvovan.IE.BrightPay.Data
{
    public class RevenuePeriodType
    {
        public long Id { get; set; }

        public String Name { get; set; }
    }
}
