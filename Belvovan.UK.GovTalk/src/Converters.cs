/*
 * Holds small helpers for the submission code and its WPF screens: a From/To value pair, event
 * data for the end of a submission step, and a converter that turns a SubmissionState into a
 * guidance message. The converter implements IValueConverter so that a binding can display the
 * message, and it works only from state to text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Belvovan.UK.GovTalk.Definitions.Hmrc;
using Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy;
using Belvovan.UK.GovTalk.Definitions.Hmrc.Mov;

namespace Belvovan.UK.GovTalk {
	/// <summary>
	/// Holds two values and nothing more; no shown code compares From against To or applies one to
	/// the other.
	/// </summary>
	class ValueConverter {
		public object From { get; set; }

		public object To { get; set; }

		public ValueConverter(object from, object to) {
			From = from;
			To = to;
		}
	}

	/// <summary>
	/// ErrorType stays null when the one-argument constructor is used, so a null check shows
	/// whether an error classification was given.
	/// </summary>
	public class StepCompletedEventArgs2 : EventArgs {
		public bool IsSuccess { get; private set; }

		public ErrorType? ErrorType { get; private set; }

		public StepCompletedEventArgs2(bool isSuccess) {
			IsSuccess = isSuccess;
		}

		public StepCompletedEventArgs2(bool isSuccess, ErrorType errorType) {
			IsSuccess = isSuccess;
			ErrorType = errorType;
		}
	}
}

namespace Belvovan.UK.GovTalk.UI {
	class SubmissionStateToAdditionalInformationConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// The unboxing cast throws InvalidCastException if the binding supplies anything but a
			// SubmissionState, including null.
			SubmissionState submissionState = (SubmissionState) value;

			if (submissionState == SubmissionState.Idle)
				return "Ensure you have an active internet connection, and click Continue.";
			else if (submissionState == SubmissionState.Sending)
				return "The submission is being transferred to HMRC.";
			else if (submissionState == SubmissionState.ErrorSending)
				return "...";
			else if (submissionState == SubmissionState.Receiving)
				return "At busy times this can take several minutes. Please be patient.";
			else if (submissionState == SubmissionState.ErrorReceiving)
				return "...";
			else if (submissionState == SubmissionState.Confirming)
				return "The response from HMRC is being analysed.";
			else if (submissionState == SubmissionState.ErrorConfirming)
				return "...";
			else if (submissionState == SubmissionState.Completed)
				return "Your submission was received and accepted by HMRC.";

			// Any state not matched above shows no text.
			return "";
		}

		/// <summary>
		/// A two-way binding never gets a value back for the source.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			return null;
		}
	}
}
