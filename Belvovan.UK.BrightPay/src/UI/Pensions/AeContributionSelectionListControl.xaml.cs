/*
 * Shows auto-enrolment contributions as selectable wrappers in an ObservableCollection behind a
 * CollectionViewSource sorted by employee ordering. It keeps HasSelection in step with that
 * selection. AddRange, Clear, the select-all and select-none commands and item selection changes
 * all end by calling OnSelectionChanged. GetSelectedContributions reads the selected items back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    #region AeContributionSelectionListControl

    /// <summary>
    /// Interaction logic for AeContributionSelectionListControl.xaml
    /// </summary>
    public partial class AeContributionSelectionListControl : UserControl
	{
		#region Construction

		public AeContributionSelectionListControl()
		{
			InitializeComponent();
			// The source collection must exist before the employee ordering is applied to the view
			// source.
			ViewSource = new CollectionViewSource { Source = new ObservableCollection<Selectable<AeContribution>>() };

			// The property prefix reaches the employee through each wrapper's Item and its
			// payslip.
			App.ApplyEmployeeOrderingMethod(ViewSource, "Item.Payslip.Employee.", true);
		}

		#endregion

		#region DependencyProperty: HasSelection

		public bool HasSelection
		{
			get { return (bool)GetValue(HasSelectionProperty); }
			set { SetValue(HasSelectionProperty, value); }
		}

		public CollectionViewSource ViewSource { get; set; }

		public static readonly DependencyProperty HasSelectionProperty =
			DependencyProperty.Register("HasSelection", typeof(bool), typeof(AeContributionSelectionListControl), null);

		#endregion

		#region Methods

		public void AddRange(IEnumerable<AeContribution> enrolments, IEnumerable<AeContribution> selectedContributions)
		{
			// Appends without clearing and skips null entries. An item starts selected only if it
			// appears in selectedContributions, so a null list means nothing is preselected.
			foreach(AeContribution contribution in enrolments.Where(e => e != null))
				(ViewSource.Source as ObservableCollection<Selectable<AeContribution>>)
					.Add(new Selectable<AeContribution>(contribution,
														 selectedContributions != null && selectedContributions.Contains(contribution)));

			OnSelectionChanged();
		}

		public void Clear()
		{
			(ViewSource.Source as ObservableCollection<Selectable<AeContribution>>)
				.Clear();

			OnSelectionChanged();
		}

		void OnSelectionChanged()
		{
			// Counts selection over the view rather than the source collection, so HasSelection
			// reflects what the view exposes.
			HasSelection = ViewSource.View.Cast<Selectable<AeContribution>>().Any(e => e.IsSelected);
		}

		#endregion

		#region Event Handlers

		private void SelectAll_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// Changes only the items exposed by the view, then recomputes HasSelection.
			foreach(Selectable<AeContribution> element in ViewSource.View.Cast<Selectable<AeContribution>>())
				element.IsSelected = true;

			OnSelectionChanged();
		}

		private void SelectNone_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			foreach(Selectable<AeContribution> element in ViewSource.View.Cast<Selectable<AeContribution>>())
				element.IsSelected = false;

			OnSelectionChanged();
		}

		private void ItemsControl_SelectionChanged(object sender, DataTransferEventArgs args)
		{
			OnSelectionChanged();
		}

		public IEnumerable<AeContribution> GetSelectedContributions()
		{
			// Evaluated lazily in view order, so enumerating later reflects the selection at that
			// time.
			return ViewSource.View.Cast<Selectable<AeContribution>>().Where(e => e.IsSelected).Select(e => e.Item);
		}

		#endregion
	}

	#endregion
}
