/*
 * Shows an employee's notes in a list sorted by Order and lets the user add, reorder and delete
 * them through command handlers. The notes are copied from the Employee in the DataContext into a
 * local observable collection behind NotesViewSource, which is rebuilt on each DataContext change.
 * Reordering swaps Order values and refreshes the view to re-sort. Each edit then calls
 * OnDataContextChanged on the enclosing BindingStateTrackingUserControl.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.UK.BrightContracts.Controls;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightContracts.UI.EmployeesAndContracts
{
	/// <summary>
	/// Interaction logic for NotesControl.xaml
	/// </summary>
	partial class NotesControl
	{
		#region NotesViewSource

		public CollectionViewSource NotesViewSource
		{
			get;
			set;
		}

		#endregion // NotesViewSource


		#region Employee

		public Employee Employee
		{
			// A DataContext that is not an Employee throws an invalid cast here, while a null
			// DataContext gives null.
			get { return (Employee)DataContext; }
		}

		#endregion // Employee

		#region Constructors

		public NotesControl()
		{
			NotesViewSource = new CollectionViewSource { Source = new ObservableCollection<Note>() };
			// The move commands only change Order values, so this sort is what makes their effect
			// visible after View.Refresh.
			NotesViewSource.SortDescriptions.Add(new SortDescription("Order", ListSortDirection.Ascending));

			// InitializeComponent runs under the shared Locks.LoadComponentLock, so only one
			// thread holding that lock loads components at a time.
			lock (Locks.LoadComponentLock)
			{
				InitializeComponent();
			}
		}

		#endregion

		#region EventHandlers

		private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
		{
			((ObservableCollection<Note>)NotesViewSource.Source).Clear();
			if (DataContext == null)
				return;

			foreach (var note in Employee.Notes)
				((ObservableCollection<Note>)NotesViewSource.Source).Add(note);

			if (((ObservableCollection<Note>)NotesViewSource.Source).Count > 0)
				_listBox.SelectedIndex = 0;
		}

		private void AddContractSection_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// The new Order is one past the highest existing one, so orders 1, 3, 5 give 6, and an
			// employee with no notes starts at 1.
			Note note = new Note { Employee = Employee, Title = String.Empty, Order = (Employee.Notes.Count > 0 ? Employee.Notes.Max(e => e.Order) + 1 : 1) };
			((ObservableCollection<Note>)NotesViewSource.Source).Add(note);
			_listBox.SelectedItem = note;
			this.FindAncestor<BindingStateTrackingUserControl>().OnDataContextChanged();
		}

		private void MoveUpContractSection_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			Note selectedNote = _listBox.SelectedItem as Note;
			if (selectedNote == null)
				return;
			long selectedOrder = selectedNote.Order;
			// With orders 1, 3, 5 and 5 selected, the neighbour is 3 and the two notes swap to 3
			// and 5. No neighbour means the note is already first.
			Note neighbourNote = Employee.Notes.Where(e => e.Order < selectedOrder).OrderByDescending(e => e.Order).FirstOrDefault();
			if (neighbourNote == null)
				return;
			selectedNote.Order = neighbourNote.Order;
			neighbourNote.Order = selectedOrder;
			NotesViewSource.View.Refresh();
			this.FindAncestor<BindingStateTrackingUserControl>().OnDataContextChanged();
		}

		private void MoveDownContractSection_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			Note selectedNote = _listBox.SelectedItem as Note;
			if (selectedNote == null)
				return;
			long selectedOrder = selectedNote.Order;
			// Mirror of move up, swapping with the nearest larger Order.
			Note neighbourNote = Employee.Notes.Where(e => e.Order > selectedOrder).OrderBy(e => e.Order).FirstOrDefault();
			if (neighbourNote == null)
				return;
			selectedNote.Order = neighbourNote.Order;
			neighbourNote.Order = selectedOrder;
			NotesViewSource.View.Refresh();
			this.FindAncestor<BindingStateTrackingUserControl>().OnDataContextChanged();
		}

		private void DeleteContractSection_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			Note note = _listBox.SelectedItem as Note;
			if (note == null)
				return;
			// A note with neither a title nor content is deleted without asking.
			if (!String.IsNullOrEmpty(note.Title) || !String.IsNullOrEmpty(note.Content))
			{
				YesNoDialog dialog = new YesNoDialog { Title = "Bright Contracts", Message = String.Format("Are you sure you wish to delete {0}?", !String.IsNullOrEmpty(note.Title) ? "'" + note.Title + "'" : "this note") };
				dialog.Owner = Window.GetWindow(this);
				if (dialog.ShowDialog() != true)
					return;
			}
			((ObservableCollection<Note>)NotesViewSource.Source).Remove(note);
			Entities.DeleteObject(note);
			this.FindAncestor<BindingStateTrackingUserControl>().OnDataContextChanged();
		}

		#endregion
	}
}
