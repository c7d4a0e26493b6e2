/*
 * A WPF control for editing the pension scheme held in its DataContext. Whenever the DataContext
 * changes or the control becomes visible, it recomputes IsLocked from whether closed payslips
 * reference the scheme. When a new scheme is saved, the control navigates to that scheme's own
 * route. Reverting an unsaved new scheme deletes it, commits and clears the DataContext.
 * Validation blocks saving while the earnings band is inverted, and two buttons either apply the
 * standard annual qualifying-earnings limits or clear both limits.
 */
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.Workings;
using Belvovan.UK.BrightPay.Controls;
using Window = System.Windows.Window;
using Belvovan.UK.BrightPay.Support;
using Belvovan.Utilities;
using Belvovan.UK.BrightPay;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using BindingStateTrackingUserControl = Belvovan.UK.BrightPay.Controls.BindingStateTrackingUserControl;
using Microsoft.Win32;
using NLog;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
	public partial class PensionSchemeControl : BindingStateTrackingUserControl
	{
		public PensionSchemeControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Registered without metadata, so IsLocked defaults to false until UpdateIsLocked sets it.
		/// </summary>
		public static readonly DependencyProperty IsLockedProperty = DependencyProperty.Register(
			"IsLocked", typeof(bool), typeof(PensionSchemeControl));

		public bool IsLocked
		{
			get => (bool)GetValue(IsLockedProperty);
			set => SetValue(IsLockedProperty, value);
		}

		/// <summary>
		/// A null DataContext casts to null, which is why callers check for null before using it.
		/// </summary>
		private PensionScheme PensionScheme => (PensionScheme)DataContext;

		private void StateTrackingUserControl_DataContextChanged(object sender, ItemEventArgs<object> args)
		{
			// A newly added scheme always opens on the default tab.
			if (PensionScheme != null && PensionScheme.EntityState == EntityState.Added)
			{
				_defaultTabItem.IsSelected = true;
			}

			UpdateIsLocked();
		}

		private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
		{
			// Refreshes the lock only when the control becomes visible and has data, so it matches
			// the payslip state at display time.
			if ((bool)args.NewValue && DataContext != null)
			{
				UpdateIsLocked();
			}
		}

		private void UpdateIsLocked()
		{
			IsLocked = PensionScheme != null && PensionScheme.IsReferencedInClosedPayslips();
		}

		private void StateTrackingUserControl_Saved(object sender, StateTrackingEventArgs args)
		{
			if (args.IsAdd)
			{
				// The Id is only known once the first save has run; for example, Id 7 navigates to
				// "Pensions/PensionScheme[Id=7]".
				this.FindNavigator().Navigate(Dispatcher, $"Pensions/PensionScheme[Id={PensionScheme.Id}]");
			}
		}

		private void StateTrackingUserControl_Reverting(object sender, StateTrackingEventArgs args)
		{
			if (args.IsAdd)
			{
				// The unsaved scheme is deleted and committed before the DataContext is cleared,
				// so the control stops showing it.
				PensionScheme.Delete(Entities);
				CommitToSource();
				DataContext = null;
			}
		}

		protected override bool Validate(bool isAdd)
		{
			// Ensure the limits match (or not) correctly.
			if (PensionScheme.ContributionBandLowerLimit.HasValue)
			{
				if (PensionScheme.ContributionBandUpperLimit.HasValue)
				{
					// Applies only when both limits are set: a lower limit of 10000 with an upper
					// of 6000 is rejected, while equal values pass.
					if (PensionScheme.ContributionBandLowerLimit.Value > PensionScheme.ContributionBandUpperLimit.Value)
					{
						var dialog = new MessageDialog { Title = "BrightPay 2025/26", Message = "The earnings band lower limit cannot be higher than the earnings band upper limit.", AdditionalInformation = "A valid combination of values must be entered before the pension scheme details can be saved.", Owner = Window.GetWindow(this) };
						dialog.ShowDialog();
						return false;
					}
				}
			}

			return true;
		}

		private void UseStandardLimitsButton_Click(object sender, RoutedEventArgs args)
		{
			// Uses the twelve-month figures, so both limits are annual amounts.
			PensionScheme.ContributionBandLowerLimit = Constants.AutoEnrolment.QualifyingEarningsLowerLimit[Belvovan.UK.Workings.PeriodType.TwelveMonth];
			PensionScheme.ContributionBandUpperLimit = Constants.AutoEnrolment.QualifyingEarningsUpperLimit[Belvovan.UK.Workings.PeriodType.TwelveMonth];

			// Make sure the control is fully reloaded so each value is back to default etc.
			if (PensionScheme.EntityState != EntityState.Unchanged)
			{
				OnDataContextChanged();
			}
		}

		private void RemoveLimitsButton_Click(object sender, RoutedEventArgs args)
		{
			PensionScheme.ContributionBandLowerLimit = null;
			PensionScheme.ContributionBandUpperLimit = null;

			// Make sure the control is fully reloaded so each value is back to default etc.
			if (PensionScheme.EntityState != EntityState.Unchanged)
			{
				OnDataContextChanged();
			}
		}
	}
}
