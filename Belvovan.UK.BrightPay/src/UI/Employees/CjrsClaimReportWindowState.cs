/*
 * Lists the five named states, from Dates through Employer, that a CJRS claim report window can be
 * in; they number 0 to 4 in declaration order.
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
	public enum CjrsClaimReportWindowState
	{
		Dates,
		Employees,
		Amounts,
		PreviousYearAmounts,
		Employer
	}
}
