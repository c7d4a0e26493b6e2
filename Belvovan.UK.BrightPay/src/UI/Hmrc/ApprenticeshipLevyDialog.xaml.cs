/*
 * Lets the user edit apprenticeship levy settings on the HmrcPayment set as the DataContext, which
 * must be in place before the window loads. On load the dialog derives its own IsConnected and
 * IsQualifying state from the payment. Choosing not connected changes the payment's allowance at
 * once, while IsQualifying is written back only when OK passes validation.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Hmrc
{
	/// <summary>
	/// Interaction logic for ApprenticeshipLevyDialog.xaml
	/// </summary>
	public partial class ApprenticeshipLevyDialog : Controls.Window
	{
		public static readonly DependencyProperty IsLockedProperty = DependencyProperty.Register("IsLocked", typeof(bool), typeof(ApprenticeshipLevyDialog));
		public static readonly DependencyProperty IsConnectedProperty = DependencyProperty.Register("IsConnected", typeof(bool?), typeof(ApprenticeshipLevyDialog));
		public static readonly DependencyProperty IsQualifyingProperty = DependencyProperty.Register("IsQualifying", typeof(bool?), typeof(ApprenticeshipLevyDialog));

		public bool IsLocked { get => (bool)GetValue(IsLockedProperty); set => SetValue(IsLockedProperty, value); }
		public bool? IsConnected { get => (bool?)GetValue(IsConnectedProperty); set => SetValue(IsConnectedProperty, value); }
		public bool? IsQualifying { get => (bool?)GetValue(IsQualifyingProperty); set => SetValue(IsQualifyingProperty, value); }

		public Data.HmrcPayment HmrcPayment => DataContext as Data.HmrcPayment;

		public ApprenticeshipLevyDialog()
        {
            InitializeComponent();
        }

		private void Window_Loaded(object sender, RoutedEventArgs args)
		{
			// Unsubscribes so the state below is derived only on the first load, even if Loaded is
			// raised again.
			Loaded -= Window_Loaded;

			IsLocked = HmrcPayment.IsApprenticeshipLevyLocked();

			if (HmrcPayment.IsPayingApprenticeshipLevy)
			{
				// An allowance below 15000 counts as connected, so 5000 gives true and 15000 gives
				// false.
				IsConnected = HmrcPayment.AnnualApprenticeshipLevyAllowance < 15000M;
				IsQualifying = true;
			}
		}

		private void IsConnected_SourceUpdated(object sender, DataTransferEventArgs args)
		{
			// Not connected resets the full 15000 allowance; connected leaves the current value as
			// it is.
			if (IsConnected == false) HmrcPayment.AnnualApprenticeshipLevyAllowance = 15000M;
		}

		private void OkButton_Click(object sender, RoutedEventArgs args)
		{
			if (!this.Validate(false)) return;

			// A null IsQualifying counts as not paying the levy.
			HmrcPayment.IsPayingApprenticeshipLevy = IsQualifying == true;

			DialogResult = true;
			Close();
		}

		private void NavigateUrl_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			App.NavigateToUrl(args.Parameter as string);
		}
	}
}
