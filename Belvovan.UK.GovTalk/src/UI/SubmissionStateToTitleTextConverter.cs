/*
 * WPF value converter turning a SubmissionState into title text for display; converting back is
 * not supported and returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Belvovan.UK.GovTalk.UI
{
    internal class SubmissionStateToTitleTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value throws on this unboxing cast, and a value of an unrelated type, such as
            // a string, throws InvalidCastException.
            var submissionState = (SubmissionState)value;
            switch (submissionState)
            {
                case SubmissionState.Idle:
                    return "Click to Send";
                case SubmissionState.Sending:
                    return "Submitting";
                // ErrorSending and ErrorReceiving both show Communication Error, so the title
                // alone does not tell which step failed.
                case SubmissionState.ErrorSending:
                    return "Communication Error";
                case SubmissionState.Receiving:
                    return "Waiting for Response";
                case SubmissionState.ErrorReceiving:
                    return "Communication Error";
                case SubmissionState.Confirming:
                    return "Confirming";
                case SubmissionState.ErrorConfirming:
                    return "Submission Unsuccessful";
                case SubmissionState.Completed:
                    return "Complete";
            }
            // Uninitialised, which has no case, and any number outside the enum's members fall
            // through to an empty title.
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
