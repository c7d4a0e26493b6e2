/*
 * Code-behind for the contractor details editor, whose data context is an Employer; it copies the
 * CIS password into and out of a PasswordBox by hand, because PasswordBox.Password cannot be
 * bound.
 */
using System.Windows;
using Belvovan.UK.BrightPay.Controls;

namespace Belvovan.UK.BrightPay.UI.Cis
{
	public partial class ContractorDetailsControl : BindingStateTrackingUserControl
	{
		private Data.Employer Employer => DataContext as Data.Employer;

		public ContractorDetailsControl()
		{
			InitializeComponent();
		}

		private void StateTrackingUserControl_Saving(object sender, Windows.Controls.StateTrackingEventArgs args)
		{
			Employer.OnEdit(Entities);
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs args)
		{
			Loaded -= UserControl_Loaded;

			// Filled before the handler is attached, so the initial value is not written back as
			// an edit; the handler detaches itself so this runs once.
			_hmrcCisPasswordBox.Password = Employer.HmrcCisPassword;
			_hmrcCisPasswordBox.PasswordChanged += HmrcCisPasswordBox_PasswordChanged;
		}

		private void HmrcCisPasswordBox_PasswordChanged(object sender, RoutedEventArgs args)
		{
			if (Employer == null)
			{
				return;
			}

			Employer.HmrcCisPassword = _hmrcCisPasswordBox.Password;
			OnDataContextChanged();
		}
	}
}
