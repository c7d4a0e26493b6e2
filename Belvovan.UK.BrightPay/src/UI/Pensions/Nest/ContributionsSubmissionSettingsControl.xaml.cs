/*
 * Code-behind for the Nest contribution submission settings, which derives a display label from
 * the bound Submission. Whenever Submission changes, the static callback recomputes
 * TaxPeriodTypeName, which is its own dependency property so that bindings see each update.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Belvovan.UK.BrightPay.UI.Pensions.Nest
{
	/// <summary>
	/// Interaction logic for ContributionsSubmissionSettingsControl.xaml
	/// </summary>
	public partial class ContributionsSubmissionSettingsControl : UserControl
	{
		public static readonly DependencyProperty SubmissionProperty =
			DependencyProperty.Register("Submission", typeof(Data.AeContributionsSubmission), typeof(ContributionsSubmissionSettingsControl),
			new PropertyMetadata(SubmissionProperty_Changed));

		public Data.AeContributionsSubmission Submission
		{
			get => (Data.AeContributionsSubmission)GetValue(SubmissionProperty);
			set => SetValue(SubmissionProperty, value);
		}

		static void SubmissionProperty_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{

			if (sender is ContributionsSubmissionSettingsControl control)
			{
				var submission = args.NewValue as Data.AeContributionsSubmission;
				// Only weekly and monthly periods get a label, built by adding "ly" to the period
				// type name, so a type named "Week" gives "Tax Weekly". A null submission, a null
				// period or any other period type sets the label to null.
				control.TaxPeriodTypeName = submission?.Period == null
					? null : (submission.Period.PeriodTypeId == Data.PeriodTypeId.Week || submission.Period.PeriodTypeId == Data.PeriodTypeId.Month)
						? $"Tax {submission.Period.Type.Name}ly" : null;
			}
		}

		public static readonly DependencyProperty TaxPeriodTypeNameProperty =
			DependencyProperty.Register("TaxPeriodTypeName", typeof(string), typeof(ContributionsSubmissionSettingsControl));

		public string TaxPeriodTypeName
		{
			get => (string)GetValue(TaxPeriodTypeNameProperty);
			set => SetValue(TaxPeriodTypeNameProperty, value);
		}

		public ContributionsSubmissionSettingsControl()
		{
			InitializeComponent();
		}
	}
}
