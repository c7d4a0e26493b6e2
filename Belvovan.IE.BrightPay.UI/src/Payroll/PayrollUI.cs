/*
 * Lists the first day of every month, from the month before the payroll calendar starts up to, but
 * not including, the start of the following calendar.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Xml.Serialization;
using Belvovan.IE.Workings;
using Belvovan.BrightPay.Cloud.Data;
using System.Data.OleDb;
using Belvovan.Windows;
using Belvovan.Utilities;
using Belvovan.IE.BrightPay.Data;

namespace Belvovan.IE.BrightPay.UI.Payroll
{
	public class PayrollUI
	{
		public static List<DateTime> GetMonthOptions()
		{
			var result = new List<DateTime>();

			var firstMonth = DateTimeUtilities.Utc(Constants.StartOfPayrollCalendar.AddMonths(-1).Year, Constants.StartOfPayrollCalendar.AddMonths(-1).Month, 1);

			var month = firstMonth;

			// The do-while always adds the first month, even if it is already past the end bound.
			do
			{
				result.Add(month);

				month = month.AddMonths(1);
			}
			while(month < Constants.StartOfFollowingPayrollCalendar);

			return result;
		}
	}
}
