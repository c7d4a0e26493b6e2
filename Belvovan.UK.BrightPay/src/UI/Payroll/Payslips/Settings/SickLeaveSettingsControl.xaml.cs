using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.Windows;
using Belvovan.UK.BrightPay.Data;
using Popup = System.Windows.Controls.Primitives.Popup;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings
{
	/// <summary>
	/// Interaction logic for SickLeaveSettingsControl.xaml.
	/// </summary>
	public partial class SickLeaveSettingsControl
	{

		/// <summary>
		/// Identifies the <see cref="IsOverridable"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsOverridableProperty = DependencyProperty.Register(
			"IsOverridable",
			typeof(bool),
			typeof(SickLeaveSettingsControl));

		/// <summary>
		/// Gets/sets a value indicating whether the SSP amount is overridable.
		/// </summary>
		/// <value><c>true</c> if the amount is overridable; otherwise, <c>false</c>.</value>
		public bool IsOverridable
		{
			get => (bool) GetValue(IsOverridableProperty);
			set => SetValue(IsOverridableProperty, value);
		}

		/// <summary>
		/// Null whenever the popup holds anything other than an SSP payment, because the popup
		/// handler below filters the data that way.
		/// </summary>
		private StatutorySickPayPayment StatutorySickPayPayment => DataContext as StatutorySickPayPayment;

		/// <summary>
		/// Initializes a new instance of the <see cref="SickLeaveSettingsControl"/> class.
		/// </summary>
		public SickLeaveSettingsControl()
			=> InitializeComponent();

		// wire up handlers after main content is shown
		private void UserControl_Loaded(object sender, RoutedEventArgs args)
		{
			Loaded -= UserControl_Loaded;
			this.FindAncestor<Popup>().DataContextChanged +=
				(s, a) => DataContext = a.NewValue is StatutorySickPayPayment ? a.NewValue : null;
			// Override mode is decided again on every opening: it is on only if Shift or Ctrl is
			// held as the popup opens, and off otherwise.
			this.FindAncestor<Popup>().Opened +=
				(s, a) =>
				{
					IsOverridable = Keyboard.IsKeyDown(Key.LeftShift) ||
									Keyboard.IsKeyDown(Key.RightShift) ||
									Keyboard.IsKeyDown(Key.LeftCtrl) ||
									Keyboard.IsKeyDown(Key.RightCtrl);
				};
		}

		private void UserControl_SourceUpdated(object sender, DataTransferEventArgs args)
		{
			// Skip when the popup holds a non-SSP item, since the payment property below would be
			// null.
			if (DataContext == null)
				return;

			StatutorySickPayPayment.SickLeave.OnChanged(true, true);
		}

		private void OverrideAmountButton_Click(object sender, RoutedEventArgs args)
		{
			// An override always leaves the leave marked as entitled to SSP, so the not-entitled
			// flag is cleared before the amount is overridden.
			StatutorySickPayPayment.SickLeave.IsNotEntitledToSsp = false;
			StatutorySickPayPayment.IsAmountOverridden = true;
			this.FindAncestor<Popup>().IsOpen = false;
		}

		private void UndoOverrideAmountButton_Click(object sender, RoutedEventArgs args)
		{
			// Clear the override before recalculating so the recalculation works out the amount
			// instead of keeping the entered one.
			StatutorySickPayPayment.IsAmountOverridden = false;
			StatutorySickPayPayment.SickLeave.OnChanged(false, true);
			this.FindAncestor<Popup>().IsOpen = false;
		}

	}

}
