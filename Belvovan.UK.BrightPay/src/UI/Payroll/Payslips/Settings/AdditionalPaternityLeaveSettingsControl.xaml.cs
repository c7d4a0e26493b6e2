/*
 * Supplies the settings popup content for an additional statutory paternity pay payment. When
 * first loaded it picks up the enclosing Popup's data context, keeping it only for an
 * AdditionalStatutoryPaternityPayPayment and using null otherwise. The popup's Opened event
 * records whether either Alt key is down, which gates the amount override. Button handlers show
 * the parenting leave dialog or toggle the override, and binding write-backs notify the leave of
 * changes.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Controls.Primitives;

using Belvovan.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI.Employees.Calendar;
using Belvovan.UK.GovTalk;
using DataTransferEventArgs = System.Windows.Data.DataTransferEventArgs;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings
{
	/// <summary>
	/// Interaction logic for AdditionalPaternityLeaveSettingsControl.xaml
	/// </summary>
	public partial class AdditionalPaternityLeaveSettingsControl
	{
		/// <summary>
		/// Set on every popup open from the Alt key state and false until then, which is the
		/// default for a bool dependency property registered without metadata.
		/// </summary>
		public bool IsOverridable
		{
			get { return (bool)this.GetValue(AdditionalPaternityLeaveSettingsControl.IsOverridableProperty); }
			set { this.SetValue(AdditionalPaternityLeaveSettingsControl.IsOverridableProperty, value); }
		}

		public static readonly DependencyProperty IsOverridableProperty =
			DependencyProperty.Register("IsOverridable", typeof(bool), typeof(AdditionalPaternityLeaveSettingsControl));

		public AdditionalPaternityLeaveSettingsControl()
		{
			InitializeComponent();
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs args)
		{
			// Removing this handler first ensures the Popup's DataContextChanged and Opened
			// subscriptions are made only once.
			Loaded -= UserControl_Loaded;

			// Attach the listen to the parent popup and work out once it has fully loaded what the datacontext should be
			this.FindAncestor<Popup>().DataContextChanged += (s, a) => DataContext = a.NewValue is AdditionalStatutoryPaternityPayPayment ? a.NewValue : null;

			// Attach a listener to the parent popup to determine the value of IsOverridable
			this.FindAncestor<Popup>().Opened += (s, a) => IsOverridable = Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt);
		}

		/// <summary>
		/// Shows ParentingLeaveDialog for the payment's ParentingLeave, owned by the closest
		/// ancestor implementing IPayslipItemSettingsPopupParent; DataContext must hold a payment
		/// here, as the cast is unchecked.
		/// </summary>
		private void Button_Click(object sender, RoutedEventArgs args)
		{
			// Find the parent item settings popup
			var parent = this.FindAncestor<BrightPay.Controls.UserControl>(e => e is IPayslipItemSettingsPopupParent);

			var dialog = new ParentingLeaveDialog()
			{
				DataContext = ((IStatutoryParentingPayPayment)this.DataContext).ParentingLeave,
				OwnerControl = parent
			};

			dialog.ShowDialog();
		}

		/// <summary>
		/// A source update means a binding changed the payment, so OnChanged is raised on its
		/// leave; a null context, set for other payment types, is skipped.
		/// </summary>
		private void UserControl_SourceUpdated(object sender, DataTransferEventArgs args)
		{
			if (this.DataContext == null)
				return;

			((IStatutoryParentingPayPayment)this.DataContext).ParentingLeave.OnChanged();
		}

		/// <summary>
		/// Flags the amount as overridden, clears the description, then closes the popup.
		/// </summary>
		private void OverrideAmountButton_Click(object sender, RoutedEventArgs args)
		{
			((IStatutoryParentingPayPayment)this.DataContext).IsAmountOverridden = true;
			((IStatutoryParentingPayPayment)this.DataContext).Description = null;

			this.FindAncestor<Popup>().IsOpen = false;
		}

		/// <summary>
		/// Removes the override and raises OnChanged so the amount follows the leave again, then
		/// closes the popup.
		/// </summary>
		private void UndoOverrideAmountButton_Click(object sender, RoutedEventArgs args)
		{
			((IStatutoryParentingPayPayment)this.DataContext).IsAmountOverridden = false;
			((IStatutoryParentingPayPayment)this.DataContext).ParentingLeave.OnChanged();

			this.FindAncestor<Popup>().IsOpen = false;
		}
	}
}
