/*
 * Shows earnings-period settings, held in the DataContext, for an automatic enrolment
 * contributions submission, and pushes edits back to it. The submission comes in through a
 * dependency property so it can be bound from XAML. When a bound date is written into the
 * settings, the SourceUpdated handler applies the whole settings object to the current submission.
 */
using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Pensions;

public partial class AeEarningsPeriodSubmissionSettingsControl : UserControl
{
    /// <summary>
    /// Registered without metadata, so Submission is null until it is bound or set.
    /// </summary>
    public static readonly DependencyProperty SubmissionProperty = DependencyProperty.Register("Submission", typeof(AeContributionsSubmission), typeof(AeEarningsPeriodSubmissionSettingsControl));

    public AeContributionsSubmission Submission
    {
        get { return (AeContributionsSubmission)GetValue(SubmissionProperty); }
        set { SetValue(SubmissionProperty, value); }
    }

    public AeEarningsPeriodSubmissionSettingsControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Once a date has been written into the settings (the DataContext), apply them to the submission.
    /// </summary>
    private void DatePicker_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs args)
    {
        ((AeEarningsPeriodSubmissionSettings)DataContext).Apply(Submission);
    }
}
