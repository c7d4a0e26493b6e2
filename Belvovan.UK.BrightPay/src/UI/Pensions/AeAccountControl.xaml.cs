/*
 * Edits an auto-enrolment pension account in a tab control that holds one tab per qualifying
 * scheme, placed before a final add-scheme tab. When the data context changes, handlers are
 * detached from the outgoing account and its scheme tabs are cleared. For the incoming account,
 * handlers are attached, tabs are rebuilt in name order, and the lock state, reference validation
 * rule and password box are set. Scheme additions and removals reach the tabs only through the
 * account's ItemAdded and ItemRemoved events. Button-driven changes set a flag so that the
 * resulting event also calls OnDataContextChanged.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Belvovan.UK.BrightPay.Controls;
using Window = System.Windows.Window;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Properties;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using BindingStateTrackingUserControl = Belvovan.UK.BrightPay.Controls.BindingStateTrackingUserControl;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
	#region AeAccountControl

	public partial class AeAccountControl : BindingStateTrackingUserControl
	{
		#region Construction

		public AeAccountControl()
		{
			InitializeComponent();
		}

		#endregion

		#region DependencyProperty: IsLocked

		/// <summary>
		/// Set in StateTrackingUserControl_DataContextChanged to whether the account is referenced
		/// in closed payslips.
		/// </summary>
		public bool IsLocked
		{
			get { return (bool)GetValue(IsLockedProperty); }
			set { SetValue(IsLockedProperty, value); }
		}

		public static readonly DependencyProperty IsLockedProperty =
			DependencyProperty.Register("IsLocked", typeof(bool), typeof(AeAccountControl), null);

		#endregion

		#region Fields

		/// <summary>
		/// Set by the add and remove buttons just before they change a scheme's Account. AddItem or
		/// RemoveItem then call OnDataContextChanged and clear it, so AddScheme_Executed and
		/// load-time changes do not mark the context changed.
		/// </summary>
		bool _isManualAddOrRemove;

		#endregion

		#region Event Handlers

		void StateTrackingUserControl_DataContextChanging(object sender, ItemEventArgs<object> args)
		{
			// Unhooks the account events from the context passed in the args, so a replaced
			// account no longer drives this control's tabs.
			if(args.Item is AeAccount account)
			{
				account.ItemAdded -= Account_ItemAdded;
				account.ItemRemoved -= Account_ItemRemoved;
			}

			// Keeps only the first and last tabs by removing index 1 repeatedly. For example, with
			// five tabs, three removals leave the default tab and the add-scheme tab.
			while (_tabControl.Items.Count > 2)
				_tabControl.Items.RemoveAt(1);

			// Detached so that seeding the password at the end of DataContextChanged does not
			// write back into the account or flag a change.
			_passwordBox.PasswordChanged -= PasswordBox_PasswordChanged;
		}

		void StateTrackingUserControl_DataContextChanged(object sender, ItemEventArgs<object> args)
		{

			// One-time guess for employment accounts: the advisor setting becomes true for a
			// "Bureau" licence or when agent credentials are used or forced. The guess flag is
			// then cleared and saved so it does not run again.
			if (Account.Type == AeAccountType.AeEmployment && Settings.Default.IsSmartPensionAdvisorAutoGuess)
			{
				Settings.Default.IsSmartPensionAdvisor = ((App)System.Windows.Application.Current).LicenceTypeName == "Bureau" ||
														  Settings.Default.IsAgentCredentialsUsed ||
														  Settings.Default.IsAgentCredentialsForced;

				Settings.Default.IsSmartPensionAdvisorAutoGuess = false;
				Settings.Default.Save();
			}

			Account.ItemAdded += Account_ItemAdded;
			Account.ItemRemoved += Account_ItemRemoved;

			foreach(AeQualifyingScheme scheme in Account.Schemes.OrderBy(e => e.Name))
				AddSchemeTab(scheme);

			// A new account, or a selected add-scheme tab, switches the selection to the default
			// tab so the placeholder tab is not left current.
			if (Account?.EntityState == EntityState.Added || _addSchemeTabItem.IsSelected)
				_defaultTabItem.IsSelected = true;

			IsLocked = Account.IsReferencedInClosedPayslips();

			_referenceValidationRule.Pattern = Account.ReferenceValidationExpression;
			_referenceValidationRule.Message = Account.ReferenceValidationMessage;
			_referenceValidationRule.AdditionalInformation = Account.ReferenceValidationAdditionalInformation;

			// The password is assigned before the handler is attached, so loading it does not
			// count as an edit.
			_passwordBox.Password = Account.ApiPassword;
			_passwordBox.PasswordChanged += PasswordBox_PasswordChanged;
		}

		void StateTrackingUserControl_Saved(object sender, StateTrackingEventArgs args)
		{
			// After a new account is first saved, the control navigates to the path built from its
			// Id.
			if (args.IsAdd)
				this.FindNavigator().Navigate(Dispatcher, $"Pensions/AeAccount[Id={Account.Id}]");
		}

		void StateTrackingUserControl_Reverting(object sender, StateTrackingEventArgs args)
		{
			// Reverting an unsaved new account deletes it from Entities, commits, and clears the
			// DataContext instead of restoring values.
			if(args.IsAdd)
			{
				Account.Delete(Entities);
				CommitToSource();

				DataContext = null;
			}
		}

		#endregion

		#region Methods

		AeAccount Account
		{
			get { return (AeAccount)DataContext; }
		}

		#endregion

		#region Event Handlers

		void PasswordBox_PasswordChanged(object sender, RoutedEventArgs args)
		{
			if (Account == null)
				return;

			Account.ApiPassword = ((PasswordBox)sender).Password;
			OnDataContextChanged();
		}

		/// <summary>
		/// Links a new scheme by setting its Account; tabs are only added from Account_ItemAdded.
		/// </summary>
		void AddScheme_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			new AeQualifyingScheme().Account = Account;
		}

		void AddSchemeButton_Click(Object sender, RoutedEventArgs args)
		{
			args.Handled = true;
			_isManualAddOrRemove = true;

			new AeQualifyingScheme().Account = Account;
		}

		void RemoveSchemeButton_Click(Object sender, RoutedEventArgs args)
		{
			// The clicked button's enclosing TabItem carries the scheme as its DataContext; any
			// other context is ignored.
			if (!(((DependencyObject)sender).FindVisualAncestor<TabItem>().DataContext is AeQualifyingScheme scheme))
				return;

			if(scheme.Deductions.Any())
			{
				new MessageDialog
				{
					Title = "BrightPay 2025/26",
					Message = $"One or more employees have been enrolled in this {Account.SchemeAlias.ToLower()}, and so it cannot be deleted.",
					Owner = Window.GetWindow(this)
				}.ShowDialog();
				return;
			}

			// Checks run in order: enrolled deductions block deletion first, then removing the
			// last remaining scheme is refused.
			if(Account.Schemes.Count == 1)
			{
				new MessageDialog
				{
					Title = "BrightPay 2025/26",
					Message = $"This {Account.SchemeAlias.ToLower()} cannot be deleted. Your {Account.Name} scheme must have at least one {Account.SchemeAlias.ToLower()}.",
					AdditionalInformation = $"You can either add another {Account.SchemeAlias.ToLower()} first and then delete this one, or simply change the details for this {Account.SchemeAlias.ToLower()}.",
					Owner = Window.GetWindow(this)
				}.ShowDialog();
				return;
			}

			// Confirmation is asked only if some TextBox anywhere in this control has non-blank
			// text; otherwise deletion proceeds silently.
			if(this.FindDescendants<TextBox>().Any(e => e.Text.Trim().Length > 0)
				&& new YesNoDialog
					{
						Title = "BrightPay 2025/26",
						Message = $"Are you sure you wish to delete this {Account.SchemeAlias.ToLower()}?",
						Owner = Window.GetWindow(this)
					}.ShowDialog() != true)
				return;

			_isManualAddOrRemove = true;
			// Unlinking the scheme from its account leads to RemoveItem through the ItemRemoved
			// event.
			scheme.Account = null;
		}

		void Account_ItemAdded(object sender, ItemEventArgs<IAeAccountItem> args)
		{
			// Dispatcher.Invoke runs the tab change synchronously on the UI thread, whichever
			// thread raised the event.
			Dispatcher.Invoke(() => AddItem(args.Item));
		}

		void Account_ItemRemoved(object sender, ItemEventArgs<IAeAccountItem> args)
		{
			Dispatcher.Invoke(() => RemoveItem(args.Item));
		}

		#endregion

		#region Methods

		void AddItem(IAeAccountItem item)
		{
			switch (item)
			{
				case AeQualifyingScheme _:
					// Only a scheme in the Added state gets its new tab selected, so tabs for
					// existing schemes do not steal focus.
					AddSchemeTab(item as AeQualifyingScheme, ((IEntity)item).EntityState == EntityState.Added);
					break;

				default:
					return;
			}

			if(_isManualAddOrRemove)
			{
				OnDataContextChanged();
				_isManualAddOrRemove = false;
			}
		}

		void RemoveItem(IAeAccountItem item)
		{
			switch (item)
			{
				case AeQualifyingScheme _:
					// Looks up the tab whose DataContext is the removed scheme.
					RemoveSchemeTab(_tabControl.FindChild<TabItem>(e => e.DataContext == item as AeQualifyingScheme));
					break;

				default:
					return;
			}

			if (_isManualAddOrRemove)
			{		
				OnDataContextChanged();
				_isManualAddOrRemove = false;
			}
		}

		void AddSchemeTab(AeQualifyingScheme scheme, bool isSelected= false)
		{
			if (scheme == null)
				return;

			TabItem tabItem = new TabItem
			{
				DataContext = scheme,
				Content = new AeQualifyingSchemeControl(),
				Style = (Style)FindResource("SchemeTabItemStyle")
			};

			// Inserts before the last (add-scheme) tab. For example, with three tabs the new one
			// goes to index 2 and the add tab moves to index 3.
			_tabControl.Items.Insert(_tabControl.Items.Count - 1, tabItem);

			if (isSelected)
				tabItem.IsSelected = true;
		}

		void RemoveSchemeTab(TabItem item)
		{
			_tabControl.Items.Remove(item);

			// If removing a tab left the add-scheme tab selected, selection moves back to the
			// default tab.
			if (_addSchemeTabItem.IsSelected)
				_defaultTabItem.IsSelected = true;
		}

		/// <summary>
		/// Each failed check shows one dialog and returns false, so only the first problem is
		/// reported.
		/// </summary>
		protected override bool Validate(bool isAdd)
		{
			if (Account.Schemes.Any(e => string.IsNullOrEmpty(e.Name)))
			{
				new MessageDialog
				{
					Title = "BrightPay 2025/26",
					Message = $"Please enter a {Account.SchemeAlias.ToLower()} {Account.SchemeNameIdentifier}.",
					AdditionalInformation = $"This field is mandatory, and must exactly match that which you have registered with {Account.Name}. A value must be entered before the {Account.Name} scheme details can be saved.",
					Owner = Window.GetWindow(this)
				}.ShowDialog();
				return false;
			}

			// Only schemes with both overrides set are compared. Lower 500 and upper 400 fails;
			// equal limits pass.
			AeQualifyingScheme invalidScheme =
				Account.Schemes.FirstOrDefault(e => e.OverridingQualifyingEarningsLowerLimit.HasValue
													&& e.OverridingQualifyingEarningsUpperLimit.HasValue
													&& e.OverridingQualifyingEarningsLowerLimit.Value >
													e.OverridingQualifyingEarningsUpperLimit.Value);

			if (invalidScheme != null)
			{
				new MessageDialog
				{
					Title = "BrightPay 2025/26",
					Message = $"The earnings band lower limit for the '{invalidScheme.Name}' {Account.SchemeAlias.ToLower()} cannot be higher than the earnings band upper limit.",
					AdditionalInformation = $"A valid combination of values must be entered before the {Account.Name} scheme details can be saved.",
					Owner = Window.GetWindow(this)
				}.ShowDialog();
				return false;
			}
			return true;
		}

		#endregion
	}

	#endregion
}
