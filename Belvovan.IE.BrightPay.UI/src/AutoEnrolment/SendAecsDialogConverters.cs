/*
 * Turns payslip and submission state into display text for WPF bindings. The first converter
 * builds a status line from a payslip's AecsStatus and its most recently sent non-deletion AECS.
 * The second picks the send-button caption from a submission status and a waiting flag. Both are
 * one-way, since ConvertBack returns null, and any exception, such as a value of the wrong type,
 * falls back to a default string.
 */
using System;
using System.Linq;
using System.Windows.Data;
using Belvovan.IE.BrightPay.Data;

namespace Belvovan.IE.BrightPay.UI.AutoEnrolment
{
	public class SendAecsDialog_PayslipToDescriptionConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			try
			{
				Payslip payslip = (Payslip)value;
				// Not-sent and correction-not-sent states return at once without looking at the
				// associations.
				if (payslip.AecsStatus == AecsStatus.NotSent)
				{
					return "Not yet sent to NAERSA";
				}

				if (payslip.AecsStatus == AecsStatus.CorrectionNotSent)
				{
					return "Correction not yet sent to NAERSA";
				}

				if (payslip.AecsStatus == AecsStatus.Rejected)
				{
					// The rejection date comes from the latest sent association that isn't a
					// deletion; if that one has no DateRejected, control falls through to the
					// sent/marked text below.
					DateTime? dateRejected = payslip.AecsAssociations.Where(e => e.DateSent != null && !e.Aecs.IsDeletion).OrderByDescending(e => e.DateSent)
					                                .FirstOrDefault()?.DateRejected;
					if (dateRejected != null)
					{
						return string.Format("Rejected by NAERSA on {0:dd/MM/yyyy}", dateRejected.Value.ToLocalTime());
					}
				}

				// Skips unsent and deletion entries and takes the latest DateSent; with entries
				// sent on the 3rd and the 10th, the 10th wins.
				AecsPayslipAssociation association = payslip.AecsAssociations.Where(e => e.DateSent != null && !e.Aecs.IsDeletion).OrderByDescending(e => e.DateSent).FirstOrDefault();
				if (association?.DateSent != null)
				{
					// Manual AECS read "Marked as submitted" instead of "Sent"; the date is
					// converted to local time before formatting.
					return association.Aecs.IsManual
						       ? string.Format("Marked as submitted on {0:dd/MM/yyyy}", association.DateSent.Value.ToLocalTime())
						       : string.Format("Sent to NAERSA on {0:dd/MM/yyyy}", association.DateSent.Value.ToLocalTime());
				}
			}
			catch
			{
			}

			// Reached when no sent association exists or when a cast or lookup throws.
			return "Unknown";
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}

	public class SendAecsDialog_StatusToButtonTextConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			try
			{
				// values[0] must be the status and values[1] the waiting flag; a missing or
				// mistyped value goes to the catch.
				NaersaSubmissionStatus status = (NaersaSubmissionStatus)values[0];
				bool isWaitingForResponse = (bool)values[1];
				if (status == NaersaSubmissionStatus.Submitted || status == NaersaSubmissionStatus.Sending || status == NaersaSubmissionStatus.CheckingForResponse)
				{
					return isWaitingForResponse ? "Checking for Response..." : "Sending to NAERSA...";
				}

				return isWaitingForResponse ? "Check for Response" : "Send to NAERSA";
			}
			catch
			{
			}

			// Caption used whenever the inputs can't be read.
			return "Send to NAERSA";
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}
}
