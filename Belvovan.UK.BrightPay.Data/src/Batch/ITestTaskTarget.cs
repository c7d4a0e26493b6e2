/*
 * Batch item carrying an array of delay values and an index into it.
 */
namespace Belvovan.UK.BrightPay.Data.Batch
{
    public interface ITestTaskTarget : IBatchTaskTarget
    {
        int[] TestDelay { get; set; }
        int TestDelayIndex { get; set; }
    }
}
