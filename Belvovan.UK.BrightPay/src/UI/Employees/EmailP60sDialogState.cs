/*
 * Declares four dialog states; Idle is listed first, so it is zero and the default value.
 */
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System.Windows;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    public enum EmailP60sDialogState
    {
        Idle,
        Sending,
        Error,
        Sent
    }
}
