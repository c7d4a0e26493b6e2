/*
 * Shows HMRC payments as a checkable list, each wrapped in a Selectable that carries its own
 * IsSelected flag. The wrappers live in an ObservableCollection behind a CollectionViewSource
 * sorted by period end date, and all reads go through that sorted view. Adding, removing,
 * clearing, select-all/none commands and item binding updates all end in OnSelectionChanged, which
 * recomputes HasSelection and raises SelectionChanged. After an add with auto-scroll enabled, the
 * control waits until item containers exist and then scrolls towards the first selected payment.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Controls;

namespace Belvovan.UK.BrightPay.Controls {
	public partial class HmrcPaymentSelectionListControl: UserControl {
		internal static DataTemplate DefaultDataTemplate;

		public event EventHandler SelectionChanged;

		#region properties

		[Bindable(true)]
		public DataTemplate ListHeaderTemplate { get; set; }

		[Bindable(true)]
		public DataTemplate ListDataTemplate { get; set; }

		public HorizontalAlignment ToolbarHorizontalAlignment {
			get { return (HorizontalAlignment) GetValue(ToolbarHorizontalAlignmentProperty); }
			set { SetValue(ToolbarHorizontalAlignmentProperty, value); }
		}
		public static readonly DependencyProperty ToolbarHorizontalAlignmentProperty = DependencyProperty.Register(
			"ToolbarHorizontalAlignment", typeof(HorizontalAlignment), typeof(HmrcPaymentSelectionListControl), new PropertyMetadata(HorizontalAlignment.Stretch));

		/// <summary>
		/// Dependency property so XAML can bind to it; it is only refreshed by OnSelectionChanged,
		/// not by individual item changes.
		/// </summary>
		public bool HasSelection {
			get { return (bool) GetValue(HasSelectionProperty); }
			set { SetValue(HasSelectionProperty, value); }
		}
		public static readonly DependencyProperty HasSelectionProperty = DependencyProperty.Register(
			"HasSelection", typeof(bool), typeof(HmrcPaymentSelectionListControl));

		/// <summary>
		/// Decides the initial selection of added payments when no explicit selection list is
		/// given.
		/// </summary>
		public bool IsAutoSelect { get; set; } = false;

		public CollectionViewSource HmrcPaymentsViewSource { get; set; }

		#endregion

		#region constructors, destructors and factories

		public HmrcPaymentSelectionListControl() {
			InitializeComponent();

			// Every mutator casts Source to this exact collection type, so replacing Source with
			// anything else makes them throw InvalidCastException.
			HmrcPaymentsViewSource = new CollectionViewSource() {
				Source = new ObservableCollection<Selectable<HmrcPayment>>()
			};
			// The sort path goes through the wrapper's Item, so view order (ascending period end)
			// drives both the auto-scroll target and the order of returned enumerations.
			HmrcPaymentsViewSource.SortDescriptions.Add(new SortDescription("Item.PeriodEndDate", ListSortDirection.Ascending));
		}

		#endregion

		#region methods

		/// <summary>
		/// Unlike AddRange, auto-scroll defaults to off here; with IsAutoSelect false the null list
		/// makes the new payment unselected.
		/// </summary>
		public void Add(HmrcPayment hmrcPayment, bool disableAutoScroll = true) {
			AddRange(new HmrcPayment[] { hmrcPayment }, IsAutoSelect ? hmrcPayment : null, disableAutoScroll: disableAutoScroll);
		}

		public void AddRange(IEnumerable<HmrcPayment> hmrcPayments, bool disableAutoScroll = false) {
			AddRange(hmrcPayments, selectedHmrcPayments: null, disableAutoScroll: disableAutoScroll);
		}

		public void AddRange(IEnumerable<HmrcPayment> hmrcPayments, HmrcPayment selectedHmrcPayment, bool disableAutoScroll = false) {
			// A null payment becomes a null list, so selection falls back to IsAutoSelect; for
			// example IsAutoSelect true selects every added payment.
			AddRange(hmrcPayments, selectedHmrcPayment != null ? new HmrcPayment[] { selectedHmrcPayment } : null, disableAutoScroll: disableAutoScroll);
		}

		public void AddRange(IEnumerable<HmrcPayment> hmrcPayments, IEnumerable<HmrcPayment> selectedHmrcPayments, bool disableAutoScroll = false) {
			// A non-null list selects only payments it contains, so an empty list leaves all added
			// payments unselected even when IsAutoSelect is true.
			foreach (var hmrcPayment in hmrcPayments) {
				((ObservableCollection<Selectable<HmrcPayment>>) HmrcPaymentsViewSource.Source).Add(
					new Selectable<HmrcPayment>(hmrcPayment, selectedHmrcPayments != null ? selectedHmrcPayments.Contains(hmrcPayment) : IsAutoSelect));
			}
			OnSelectionChanged();
			if (!disableAutoScroll) {
				// If containers already exist the scroll runs now; otherwise the handler waits for
				// generation and detaches itself afterwards.
				if (_itemsControl.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated) {
					ItemContainerGenerator_StatusChanged(_itemsControl, EventArgs.Empty);
				} else {
					_itemsControl.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;
				}
			}
		}

		/// <summary>
		/// Wrappers are added as given, keeping their existing IsSelected values.
		/// </summary>
		public void AddRange(IEnumerable<Selectable<HmrcPayment>> hmrcPayments, bool disableAutoScroll = false) {
			foreach (var hmrcPayment in hmrcPayments) {
				((ObservableCollection<Selectable<HmrcPayment>>) HmrcPaymentsViewSource.Source).Add(hmrcPayment);
			}
			OnSelectionChanged();
			if (!disableAutoScroll) {
				if (_itemsControl.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated) {
					ItemContainerGenerator_StatusChanged(_itemsControl, EventArgs.Empty);
				} else {
					_itemsControl.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;
				}
			}
		}

		private void ItemContainerGenerator_StatusChanged(object sender, EventArgs args) {
			// Detaching on both terminal statuses keeps repeated adds from stacking handlers.
			if (_itemsControl.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated || _itemsControl.ItemContainerGenerator.Status == GeneratorStatus.Error) {
				_itemsControl.ItemContainerGenerator.StatusChanged -= ItemContainerGenerator_StatusChanged;
			}
			if (_itemsControl.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated) {
				// Targets the first selected item in sorted order; null when nothing is selected,
				// which the scroll helper ignores.
				VirtualizedScrollIntoView(_itemsControl, HmrcPaymentsViewSource.View.Cast<Selectable<HmrcPayment>>().FirstOrDefault(e => e.IsSelected));
			}
		}

		public void Remove(HmrcPayment hmrcPayment) {
			// Snapshot with ToList because removing from the collection while enumerating it would
			// throw; every wrapper whose Item matches by == is removed.
			foreach (var item in ((ObservableCollection<Selectable<HmrcPayment>>) HmrcPaymentsViewSource.Source).Where(e => e.Item == hmrcPayment).ToList()) {
				((ObservableCollection<Selectable<HmrcPayment>>) HmrcPaymentsViewSource.Source).Remove(item);
			}
			OnSelectionChanged();
		}

		public void Clear() {
			((ObservableCollection<Selectable<HmrcPayment>>) HmrcPaymentsViewSource.Source).Clear();
			OnSelectionChanged();
		}

		private void OnSelectionChanged() {
			// An empty list gives false.
			this.HasSelection = HmrcPaymentsViewSource.View.Cast<Selectable<HmrcPayment>>().Any(e => e.IsSelected);
			this.SelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		#region event handlers

		private void SelectAll_Executed(object sender, ExecutedRoutedEventArgs args) {
			foreach (var item in HmrcPaymentsViewSource.View.Cast<Selectable<HmrcPayment>>()) {
				item.IsSelected = true;
			}
			OnSelectionChanged();
		}

		private void SelectNone_Executed(object sender, ExecutedRoutedEventArgs args) {
			foreach (var item in HmrcPaymentsViewSource.View.Cast<Selectable<HmrcPayment>>()) {
				item.IsSelected = false;
			}
			OnSelectionChanged();
		}

		/// <summary>
		/// Fires when an item's bound value is pushed to its source, so a checkbox click updates
		/// HasSelection and raises the event.
		/// </summary>
		private void ItemsControl_SelectionChanged(object sender, DataTransferEventArgs args) {
			OnSelectionChanged();
		}

		#endregion

		#region functions

		public IEnumerable<HmrcPayment> GetSelectedHmrcPayments() {
			// Lazily evaluated, so the result reflects selection at enumeration time, not at the
			// call.
			return HmrcPaymentsViewSource.View.Cast<Selectable<HmrcPayment>>().Where(e => e.IsSelected).Select(e => e.Item);
		}

		public IEnumerable<HmrcPayment> GetUnselectedHmrcPayments() {
			return HmrcPaymentsViewSource.View.Cast<Selectable<HmrcPayment>>().Where(e => !e.IsSelected).Select(e => e.Item);
		}

		public bool IsAllSelected() {
			// All returns true for an empty list.
			return HmrcPaymentsViewSource.View.Cast<Selectable<HmrcPayment>>().All(e => e.IsSelected);
		}

		#endregion

		#region private functions

		private static void VirtualizedScrollIntoView(ItemsControl control, object item) {
			// Any failure while finding or scrolling is swallowed, leaving the view where it was.
			try {
				if (item == null) return;
				var scrollViewer = control.FindVisualDescendant<ScrollViewer>();
				if (scrollViewer == null) return;
				var index = control.Items.IndexOf(item);
				// Index 0 needs no scroll; otherwise the offset is index minus five, clamped at
				// zero, so index 12 gives 7 and index 3 gives 0.
				if (index > 0) {
					scrollViewer.ScrollToVerticalOffset(Math.Max(0, index - 5));
				}
			} catch {
			}
		}

		#endregion
	}
}
