/*
 * Lists the four named states, from Dates through Employer, of a CSSPRS claim report window;
 * unlike the CJRS set, it has no Amounts state.
 */
using System.Windows;

using PdfSharp.Pdf.IO;

using Belvovan.BrightPay.Cloud;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Belvovan.UK.Workings;
using Belvovan.Utilities;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Employees
{
	public enum CssprsClaimReportWindowState
	{
		Dates,
		Employees,
		PreviousYearAmounts,
		Employer
	}
}
