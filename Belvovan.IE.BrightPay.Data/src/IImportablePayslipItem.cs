/*
 * An importable item placed on a Payslip. Order is write-only here.
 */
using Belvovan.Utilities.Importing;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IImportablePayslipItem : IPostProcessImport
    {
        Payslip Payslip { get; set; }
        int Order { set; }
    }
}
