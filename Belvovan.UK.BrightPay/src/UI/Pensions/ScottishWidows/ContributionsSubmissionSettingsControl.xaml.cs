/*
 * Code-behind for a WPF control that edits Scottish Widows contribution submission settings taken
 * from its DataContext. The submission to update is set through a dependency property. Each time a
 * combo box binding pushes a value back to its source, the current settings are applied to that
 * submission.
 */
using System.Windows;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.ScottishWidows;

namespace Belvovan.UK.BrightPay.UI.Pensions.ScottishWidows;

/// <summary>
///   Interaction logic for ContributionsSubmissionSettingsControl.xaml
/// </summary>
public partial class ContributionsSubmissionSettingsControl
{
    /// <summary>
    /// Cast anew on each access: a DataContext of another type throws InvalidCastException, and a
    /// null DataContext yields null.
    /// </summary>
    public ScottishWidowsContributionsSubmissionSettings Settings =>
        (ScottishWidowsContributionsSubmissionSettings) DataContext;
 
    /// <summary>
    ///   Submission property.
    /// </summary>
    public static readonly DependencyProperty SubmissionProperty =
        DependencyProperty.Register(nameof(Submission), typeof(AeContributionsSubmission),
            typeof(ContributionsSubmissionSettingsControl));
 
    /// <summary>
    ///   Gets or sets the submission.
    /// </summary>
    /// <value>
    ///   The submission.
    /// </value>
    public AeContributionsSubmission Submission
    {
        get => (AeContributionsSubmission) GetValue(SubmissionProperty);
        set => SetValue(SubmissionProperty, value);
    }
    
    public ContributionsSubmissionSettingsControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Fires once the source has already been updated, so Settings holds the new selection when
    /// Apply runs against the current Submission.
    /// </summary>
    private void ComboBox_SourceUpdated(object sender, DataTransferEventArgs args)
    {
        Settings.Apply(Submission);
    }
}
