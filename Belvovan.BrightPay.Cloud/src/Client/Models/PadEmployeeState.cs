/*
 * Tracks an entry's processing state; a zero default reads as Pending.
 */
namespace Belvovan.BrightPay.Cloud.Client.Models
{
    public enum PadEmployeeState
    {
        Failed = -1,
        Pending = 0,
        Processed = 1
    }
}
