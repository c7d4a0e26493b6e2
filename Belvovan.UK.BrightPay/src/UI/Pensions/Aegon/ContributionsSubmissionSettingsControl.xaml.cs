/*
 * Code-behind for the Aegon contribution submission settings: the DataContext must be an
 * AegonContributionsSubmissionSettings, and each time a combo box binding pushes a value into it,
 * the settings are applied to the bound Submission.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Belvovan.UK.BrightPay.UI.Pensions.Aegon
{
	/// <summary>
	/// Interaction logic for ContributionsSubmissionSettingsControl.xaml
	/// </summary>
	public partial class ContributionsSubmissionSettingsControl : UserControl
	{
		public static readonly DependencyProperty SubmissionProperty = DependencyProperty.Register("Submission", typeof(Data.AeContributionsSubmission), typeof(ContributionsSubmissionSettingsControl));

		/// <summary>
		/// Uses a direct cast, so any other DataContext type throws here instead of giving null.
		/// </summary>
		public Data.Aegon.AegonContributionsSubmissionSettings Settings => (Data.Aegon.AegonContributionsSubmissionSettings)DataContext;

		public Data.AeContributionsSubmission Submission
		{
			get => (Data.AeContributionsSubmission)GetValue(SubmissionProperty);
			set => SetValue(SubmissionProperty, value);
		}
		public ContributionsSubmissionSettingsControl()
		{
			InitializeComponent();
		}

		private void ComboBox_SourceUpdated(object sender, DataTransferEventArgs args)
		{
			Settings.Apply(Submission);
		}
	}
}
