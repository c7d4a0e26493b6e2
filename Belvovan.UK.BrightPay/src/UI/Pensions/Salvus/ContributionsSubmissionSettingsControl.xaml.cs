/*
 * Code-behind for a WPF control that edits Salvus contribution submission settings held in its
 * DataContext. A submission is passed in through a dependency property. Whenever a combo box
 * binding writes a value back to its source, the settings are applied to that submission.
 */
using System.Windows;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Salvus;

namespace Belvovan.UK.BrightPay.UI.Pensions.Salvus;

/// <summary>
///   Interaction logic for ContributionsSubmissionSettingsControl.xaml
/// </summary>
public partial class ContributionsSubmissionSettingsControl
{
    /// <summary>
    /// The DataContext is cast on every read, so it must be a SalvusContributionsSubmissionSettings
    /// or null; any other type throws InvalidCastException.
    /// </summary>
    public SalvusContributionsSubmissionSettings Settings =>
        (SalvusContributionsSubmissionSettings) DataContext;
 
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
    /// Runs after the binding has written to its source, so Apply works on the newly chosen value;
    /// Submission reads null if it was never set.
    /// </summary>
    private void ComboBox_SourceUpdated(object sender, DataTransferEventArgs args)
    {
        Settings.Apply(Submission);
    }
}
