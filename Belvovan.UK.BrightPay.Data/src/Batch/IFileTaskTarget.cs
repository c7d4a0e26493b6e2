/*
 * Extends the batch task item contract with a read-only file path.
 */
namespace Belvovan.UK.BrightPay.Data.Batch
{
    public interface IFileTaskTarget : IBatchTaskTarget
    {
        string FilePath { get; }
    }
}
