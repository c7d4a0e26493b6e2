/*
 * Import contracts for payslip and subcontractor payslip items; each extends IPostProcessImport
 * and exposes its owning payslip and a write-only Order.
 */
using Belvovan.Utilities.Importing;

namespace Belvovan.UK.BrightPay.Data
{
    public interface IImportablePayslipItem : IPostProcessImport
    {
        Payslip Payslip { get; set; }
        int Order { set; }
    }

    public interface IImportableSubcontractorPayslipItem : IPostProcessImport
    {
        SubcontractorPayslip SubcontractorPayslip { get; set; }
        int Order { set; }
    }
}
