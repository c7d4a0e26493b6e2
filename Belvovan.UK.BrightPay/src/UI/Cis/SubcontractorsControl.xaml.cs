/*
 * Lists subcontractors from Entities in a sorted view, keeps that list in step with add and delete
 * events from Entities, and drives a detail control through navigation paths. Selecting a list
 * item navigates to a path carrying the item's Id, and the Navigate handler resolves that path
 * back to an item, sets the detail control's DataContext and syncs the list selection with the
 * SelectionChanged handler detached, so the two paths do not feed each other. Button commands
 * resolve a target subcontractor from the command parameter or the detail view and open document
 * dialogs, viewers or a delete confirmation. Dispose must be called to detach the Entities event
 * handlers added on Loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections.ObjectModel;

using System.Windows.Markup;

using Microsoft.Win32;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Navigation;
using Belvovan.Windows.Controls;
using Belvovan.UK.BrightPay.Controls;

using Window = System.Windows.Window;


namespace Belvovan.UK.BrightPay.UI.Cis
	{
	public partial class SubcontractorsControl: Belvovan.UK.BrightPay.Controls.UserControl, INavigationPathHandler, IDisposable
		{
		#region Attributes

		/// <summary>
		/// Kept equal to the list's SelectedItem by the one-way binding set up in
		/// UserControl_Loaded.
		/// </summary>
		public readonly static DependencyProperty SelectedSubcontractorProperty = DependencyProperty.Register("SelectedSubcontractor", typeof(Subcontractor), typeof(SubcontractorsControl), null);

		#endregion

		#region Properties

		public Subcontractor SelectedSubcontractor { get { return (Subcontractor) this.GetValue(SelectedSubcontractorProperty); } set { this.SetValue(SelectedSubcontractorProperty, value); } }

		/// <summary>
		/// Wraps an ObservableCollection that this control fills and updates; the list displays its
		/// View, which carries the ordering.
		/// </summary>
		public CollectionViewSource ViewSource { get; private set; }

		#endregion


		public SubcontractorsControl()
			{
			ViewSource = new CollectionViewSource { Source = new ObservableCollection<Subcontractor>() };
			// Ordering is applied before any item is added, so items are sorted as soon as they
			// arrive.
			App.ApplySubcontractorOrderingMethod(ViewSource, null);
			InitializeComponent();
			}

		/// <summary>
		/// Removes the Entities handlers added in UserControl_Loaded; while subscribed, Entities
		/// holds a reference to this control and keeps calling it on each add or delete.
		/// </summary>
		public void Dispose() 
			{
			Entities.AddedSubcontractor -= new EventHandler<ItemEventArgs<Subcontractor>>(Entities_AddedSubcontractor);
			Entities.DeletedSubcontractor -= new EventHandler<ItemEventArgs<Subcontractor>>(Entities_DeletedSubcontractor);
			}

		void UserControl_Loaded(object sender, RoutedEventArgs args)
			{
			// Unsubscribing itself means a later Loaded event does not fill the list twice or
			// attach duplicate handlers.
			Loaded -= new RoutedEventHandler(UserControl_Loaded);

			foreach (Subcontractor subcontractor in Entities.Subcontractors)
				((ObservableCollection<Subcontractor> )ViewSource.Source).Add(subcontractor);

			// Attached only after the initial fill.
			_listBox.SelectionChanged += new SelectionChangedEventHandler(SelectionChanged);

			Entities.AddedSubcontractor += new EventHandler<ItemEventArgs<Subcontractor>>(Entities_AddedSubcontractor);
			Entities.DeletedSubcontractor += new EventHandler<ItemEventArgs<Subcontractor>>(Entities_DeletedSubcontractor);
			
			// One-way, so SelectedSubcontractor follows the list, while setting the property does
			// not change the list's selection.
			SetBinding(SelectedSubcontractorProperty, new Binding("SelectedItem") { Source = _listBox, Mode = BindingMode.OneWay });
			}

		void Entities_AddedSubcontractor(object sender, ItemEventArgs<Subcontractor> args)
			{
			// Dispatcher.Invoke runs the update synchronously on the UI thread, which owns the
			// collection and view, whichever thread raised the event.
			Dispatcher.Invoke(new Action( 
				delegate() 
					{
					((ObservableCollection<Subcontractor>)ViewSource.Source).Add(args.Item);
					// Refresh re-sorts the view so the new item appears in its ordered position.
					ViewSource.View.Refresh();
					// When the added item is already the detail view's DataContext, it is selected
					// in the list with SelectionChanged detached so no navigation is started.
					if (SubcontractorControl.DataContext == args.Item)
						{
						_listBox.SelectionChanged -= new SelectionChangedEventHandler(SelectionChanged);
						_listBox.SelectedItem = args.Item;
						_listBox.SelectionChanged += new SelectionChangedEventHandler(SelectionChanged);
						}
					}
				));
			}

		void Entities_DeletedSubcontractor(object sender, ItemEventArgs<Subcontractor> args)
			{
			Dispatcher.Invoke(new Action(
				delegate() 
					{
					// The item is unselected before it is removed from the collection.
					if (_listBox.SelectedItem == args.Item)
						_listBox.UnselectAll();

					((ObservableCollection<Subcontractor>)ViewSource.Source).Remove(args.Item);
					ViewSource.View.Refresh();
					}
				));
			}

		void SelectionChanged(object sender, SelectionChangedEventArgs args)
			{
			if (_listBox.SelectedIndex > -1)
				{
				// The selected value is formatted into the path; a value of 42 gives
				// "Cis/Subcontractors/Subcontractor[Id=42]". A SelectedIndex of -1, as after
				// UnselectAll, navigates nowhere.
				this.FindNavigator().Navigate(Dispatcher, String.Format("Cis/Subcontractors/Subcontractor[Id={0}]", _listBox.SelectedValue), args, SelectionChanged); 
				}
			}

		/// <summary>
		/// An empty path does nothing; only the first instruction is read.
		/// </summary>
		void INavigationPathHandler.Navigate(NavigationPath navigationPath)
			{
			if (!navigationPath.HasInstructions())
				return;
			NavigationInstruction instruction = navigationPath.Instructions.First();
			// "New" clears the list selection and creates a subcontractor, adds it to Entities and
			// shows it in the detail view; it is not put into the list collection here.
			if (instruction.Name == "New")
				{
				if (_listBox.SelectedIndex > -1)
					_listBox.UnselectAll();

				Subcontractor entity = new Subcontractor(Entities);
				Entities.Subcontractors.AddObject(entity);
				SubcontractorControl.DataContext = entity;

				return;
				}
			else
				{
				// Int32.Parse throws if the Id text is not a number; an Id not in the collection
				// sets the detail DataContext to null.
				SubcontractorControl.DataContext = ((ObservableCollection< Subcontractor>)ViewSource.Source).FirstOrDefault( e => e.Id == Int32.Parse(instruction["Id"]));
				// Selection is changed with SelectionChanged detached, so resolving a navigation
				// does not start another one.
				if (_listBox.SelectedItem != SubcontractorControl.DataContext)
					{
					_listBox.SelectionChanged -= new SelectionChangedEventHandler(SelectionChanged);
					_listBox.SelectedItem = SubcontractorControl.DataContext;
					_listBox.SelectionChanged += new SelectionChangedEventHandler(SelectionChanged);
					}
				}
			}

		internal bool HasSubcontractors()
			{
			return _listBox.HasItems;
			}


		#region Button commands

		void New_Executed(object sender, ExecutedRoutedEventArgs args)
			{
			this.FindNavigator().Navigate(Dispatcher, String.Format("Cis/Subcontractors/New"), null, null);
			}

		void NavigateToOpenStatement_Executed(object sender, ExecutedRoutedEventArgs args)
			{
			// The command parameter takes priority over the subcontractor shown in the detail
			// view; if both are missing, nothing happens.
			Subcontractor subcontractor = (args.Parameter as Subcontractor) ?? (SubcontractorControl.DataContext as Subcontractor);
			SubcontractorPayslip payslip = subcontractor?.GetFirstOpenPayslip();
			// Builds a payments path from the payslip's period type name, period number and
			// subcontractor Id.
			if (payslip != null)
				this.FindNavigator().Navigate(Dispatcher, String.Format("Cis/Payments/{0}[Number={1}]/Subcontractor[Id={2}]", payslip.GetTaxPeriodType().Name, payslip.TaxPeriodNumber, payslip.Subcontractor.Id), null, null);
			}

		void NavigateToMostRecentlyFinalisedStatement_Executed(object sender, ExecutedRoutedEventArgs args)
			{
			Subcontractor subcontractor = (args.Parameter as Subcontractor) ?? (SubcontractorControl.DataContext as Subcontractor);
			SubcontractorPayslip payslip = subcontractor?.GetLastClosedPayslip();
			if (payslip != null)
				this.FindNavigator().Navigate(Dispatcher, String.Format("Cis/Payments/{0}[Number={1}]/Subcontractor[Id={2}]", payslip.GetTaxPeriodType().Name, payslip.TaxPeriodNumber, payslip.Subcontractor.Id), null, null);
			}
		
		void PrintStatements_Executed(object sender, ExecutedRoutedEventArgs args)
			{
			// No dialog opens if the navigator reports that it cannot navigate.
			if (!this.FindNavigator().CanNavigate())
				return;

			CreateDocumentsDialog createDocumentsDialog = new CreateDocumentsDialog(CreateDocumentsDialogMode.Print, CreateDocumentsDialogTarget.Subcontractor, CreateDocumentsDialogDocument.Payslip);
			createDocumentsDialog.ParentEntity = (args.Parameter as Subcontractor) ?? (SubcontractorControl.DataContext as Subcontractor);
			createDocumentsDialog.OwnerControl = this;
			createDocumentsDialog.ShowDialog();
			}

		void EmailStatements_Executed(object sender, ExecutedRoutedEventArgs args)
			{
			if (!this.FindNavigator().CanNavigate())
				return;

			Subcontractor subcontractor = (args.Parameter as Subcontractor) ?? (SubcontractorControl.DataContext as Subcontractor);
			if (subcontractor == null)
				return;

			// A null or empty primary email address shows a message instead of the email dialog.
			if (String.IsNullOrEmpty(subcontractor.PrimaryEmailAddressValue))
				{
				MessageDialog dlg = new MessageDialog { Title = "BrightPay 2025/26", Message = "An email address has not been entered for " + subcontractor.TradingName + "." , Owner = Window.GetWindow(this) };
				dlg.ShowDialog();
				return;
				}

			CreateDocumentsDialog createDocumentsDialog = new CreateDocumentsDialog(CreateDocumentsDialogMode.Email, CreateDocumentsDialogTarget.Subcontractor, CreateDocumentsDialogDocument.Payslip);
			createDocumentsDialog.ParentEntity = subcontractor;
			createDocumentsDialog.OwnerControl = this;
			createDocumentsDialog.ShowDialog();
			}

		void ExportStatements_Executed(object sender, ExecutedRoutedEventArgs args)
			{
			if (!this.FindNavigator().CanNavigate())
				return;

			CreateDocumentsDialog createDocumentsDialog = new CreateDocumentsDialog(CreateDocumentsDialogMode.Export, CreateDocumentsDialogTarget.Subcontractor, CreateDocumentsDialogDocument.Payslip);
			createDocumentsDialog.ParentEntity = (args.Parameter as Subcontractor) ?? (SubcontractorControl.DataContext as Subcontractor);
			createDocumentsDialog.OwnerControl = this;
			createDocumentsDialog.ShowDialog();
			}

		void P60_Executed(object sender, ExecutedRoutedEventArgs args)
			{
			if (!this.FindNavigator().CanNavigate())
				return;

			// Uses only the list selection, not the command parameter, so nothing happens when no
			// item is selected.
			Subcontractor subcontractor = _listBox.SelectedItem as Subcontractor;
			if (subcontractor == null)
				return;

			if (!subcontractor.IsPaidInTaxYear())
				{
				MessageDialog dlg = new MessageDialog { Title = "BrightPay 2025/26", Message = subcontractor.TradingName + " has not been paid this tax year.", AdditionalInformation = "A Year End Statement is only applicable to subcontractors with finalised payments in the 2025/26 tax year.", Owner = Window.GetWindow(this) };
				dlg.ShowDialog();
				return;
				}

			this.FindWindow<MainWindow>().ShowSubcontractorYearEndDocumentViewerWindow(new List<Subcontractor> { subcontractor });
			}

		void P60s_Executed(object sender, ExecutedRoutedEventArgs args)
			{
			if (!this.FindNavigator().CanNavigate())
				return;

			// The parameter chooses the action; a value other than "Print", "Export" or "Email"
			// does nothing after the paid check.
			String param = args.Parameter as String;
			if (param == null)
				return;

			// Checks every item in the view; the dialog opens if at least one subcontractor was
			// paid in the tax year.
			if (!ViewSource.View.Cast<Subcontractor>().Any(e => e.IsPaidInTaxYear()))
				{
				MessageDialog dlg = new MessageDialog { Title = "BrightPay 2025/26", Message = "No subcontractors have been paid this tax year.", AdditionalInformation = "A Year End Statement is only applicable to subcontractors with finalised payments in the 2025/26 tax year.", Owner = Window.GetWindow(this) };
				dlg.ShowDialog();
				return;
				}

			if (param == "Print")
				{
				CreateDocumentsDialog createDocumentsDialog = new CreateDocumentsDialog(CreateDocumentsDialogMode.Print, CreateDocumentsDialogTarget.Subcontractor, CreateDocumentsDialogDocument.P60);
				createDocumentsDialog.OwnerControl = this;
				createDocumentsDialog.ShowDialog();
				}
			else if (param == "Export")
				{
				CreateDocumentsDialog createDocumentsDialog = new CreateDocumentsDialog(CreateDocumentsDialogMode.Export, CreateDocumentsDialogTarget.Subcontractor, CreateDocumentsDialogDocument.P60);
				createDocumentsDialog.OwnerControl = this;
				createDocumentsDialog.ShowDialog();
				}
			else if (param == "Email")
				{
				// Passes if any item in the view has a primary email address.
				if (!ViewSource.View.Cast<Subcontractor>().Any(e => !String.IsNullOrEmpty(e.PrimaryEmailAddressValue)))
					{
					MessageDialog dlg = new MessageDialog { Title = "BrightPay 2025/26", Message = "None of the subcontractors has a valid email address.", AdditionalInformation = "At least one subcontractors for whom a Year End Statement is applicable must have a valid email address in order to use this feature.", Owner = Window.GetWindow(this) };
					dlg.ShowDialog();
					return;
					}
				CreateDocumentsDialog createDocumentsDialog = new CreateDocumentsDialog(CreateDocumentsDialogMode.Email, CreateDocumentsDialogTarget.Subcontractor, CreateDocumentsDialogDocument.P60);
				createDocumentsDialog.OwnerControl = this;
				createDocumentsDialog.ShowDialog();
				}
			}

		void Delete_Executed(object sender, ExecutedRoutedEventArgs args)
			{
			Subcontractor entity = (args.Parameter as Subcontractor) ?? (SubcontractorControl.DataContext as Subcontractor);
			if (entity == null)
				return;

			// Any closed payslip blocks deletion before the confirmation prompt is shown.
			if (entity.HasClosedPayslips)
				{
				MessageDialog dlg = new MessageDialog { Title = "BrightPay 2025/26", Message = String.Format("One or more payments have been finalised for {0}, and so it cannot be deleted.", entity.TradingName), AdditionalInformation = "To be able to delete this subcontractor, you must first re-open all its payments.", Owner = Window.GetWindow(this)};
				dlg.ShowDialog();
				return;
				}

			YesNoDialog dialog = new YesNoDialog { Title = "BrightPay 2025/26", Message = String.Format("Are you sure you wish to delete the subcontractor '{0}'?", entity.TradingName), AdditionalInformation = "This action cannot be undone.", Owner = Window.GetWindow(this) };
			if (dialog.ShowDialog() == true)
				{
				// The detail view is detached from the entity before it is deleted and saved.
				SubcontractorControl.DataContext = null;
				entity.Delete();
				Entities.SaveChanges();
				}
			}

		void SubcontractorCommand_CanExecute(object sender, CanExecuteRoutedEventArgs args)
			{
			// Enabled only when the detail view's state is neither Opened nor NotApplicable.
			args.CanExecute = SubcontractorControl != null && SubcontractorControl.DataContextState != DataContextState.Opened && SubcontractorControl.DataContextState != DataContextState.NotApplicable;
			}

		#endregion


		#region Random data

		internal void FillWithRandomData_Executed(object sender, ExecutedRoutedEventArgs args) 
			{
			// Marked handled first; the request is forwarded only while the detail control is
			// visible.
			args.Handled = true;
			if (SubcontractorControl.IsVisible)
				SubcontractorControl.FillWithRandomData_Executed(sender, args);
			}

		#endregion


		/// <summary>
		/// Re-applies the ordering method and refreshes so items already in the list are re-sorted.
		/// </summary>
		public void RefreshListOrder()
			{
			if (ViewSource == null)
				return;

			App.ApplySubcontractorOrderingMethod(ViewSource, null);

			ViewSource.View.Refresh();
			}

		}
	}
