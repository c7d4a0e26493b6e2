/*
 * Provides the settings popup content for an additional statutory paternity pay payment for
 * adoption. On first load it takes its data context from the enclosing Popup, but only when that
 * context is an AdditionalStatutoryPaternityPayForAdoptionPayment. Each time the popup opens it
 * checks whether Alt is held to decide whether the amount override buttons apply. Its buttons open
 * the parenting leave dialog or set and clear the amount override, and edits pushed back through
 * bindings mark the leave as changed.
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
	/// Interaction logic for AdditionalPaternityLeaveForAdoptionSettingsControl.xaml
	/// </summary>
	public partial class AdditionalPaternityLeaveForAdoptionSettingsControl
	{
		/// <summary>
		/// True only while Alt was held as the popup opened, and false by default since the
		/// property is registered without metadata; the XAML can bind to it to reveal the override
		/// actions.
		/// </summary>
		public bool IsOverridable
		{
			get { return (bool)this.GetValue(AdditionalPaternityLeaveForAdoptionSettingsControl.IsOverridableProperty); }
			set { this.SetValue(AdditionalPaternityLeaveForAdoptionSettingsControl.IsOverridableProperty, value); }
		}

		public static readonly DependencyProperty IsOverridableProperty =
			DependencyProperty.Register("IsOverridable", typeof(bool), typeof(AdditionalPaternityLeaveForAdoptionSettingsControl));

		public AdditionalPaternityLeaveForAdoptionSettingsControl()
		{
			InitializeComponent();
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs args)
		{
			// Detaching at once keeps the popup handlers below from being added a second time if
			// the control is loaded again.
			Loaded -= UserControl_Loaded;

			// Attach the listen to the parent popup and work out once it has fully loaded what the datacontext should be
			this.FindAncestor<Popup>().DataContextChanged += (s, a) => DataContext = a.NewValue is AdditionalStatutoryPaternityPayForAdoptionPayment ? a.NewValue : null;

			// Attach a listener to the parent popup to determine the value of IsOverridable
			this.FindAncestor<Popup>().Opened += (s, a) => IsOverridable = Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt);
		}

		/// <summary>
		/// Opens the parenting leave dialog over the current payment's ParentingLeave, owned by the
		/// nearest ancestor that implements IPayslipItemSettingsPopupParent; it relies on
		/// DataContext already holding a payment.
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
		/// Runs when a binding writes a value back to its source, so any edit in the popup raises
		/// OnChanged on the leave; nothing happens when the popup's context was not a matching
		/// payment.
		/// </summary>
		private void UserControl_SourceUpdated(object sender, DataTransferEventArgs args)
		{
			if (this.DataContext == null)
				return;

			((IStatutoryParentingPayPayment)this.DataContext).ParentingLeave.OnChanged();
		}

		/// <summary>
		/// Marks the amount as manually set and clears its description, then closes the popup.
		/// </summary>
		private void OverrideAmountButton_Click(object sender, RoutedEventArgs args)
		{
			((IStatutoryParentingPayPayment)this.DataContext).IsAmountOverridden = true;
			((IStatutoryParentingPayPayment)this.DataContext).Description = null;

			this.FindAncestor<Popup>().IsOpen = false;
		}

		/// <summary>
		/// Clears the override and calls OnChanged on the leave before closing, so the amount is
		/// worked out from the leave again.
		/// </summary>
		private void UndoOverrideAmountButton_Click(object sender, RoutedEventArgs args)
		{
			((IStatutoryParentingPayPayment)this.DataContext).IsAmountOverridden = false;
			((IStatutoryParentingPayPayment)this.DataContext).ParentingLeave.OnChanged();

			this.FindAncestor<Popup>().IsOpen = false;
		}
	}
}
