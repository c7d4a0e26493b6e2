/*
 * Holds three fixed Int64 codes for a movement: no change, up and down.
 */
using System;

namespace Belvovan.UK.BrightPay.Data {
    public static class MovementId {
        public const Int64 NoChange = 1;
        public const Int64 Up = 2;
        public const Int64 Down = 3;
    }
}
