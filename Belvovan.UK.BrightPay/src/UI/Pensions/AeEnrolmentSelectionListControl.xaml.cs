using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    /// <summary>
    /// Interaction logic for <see cref="AeEnrolmentSelectionListControl"/>.
    /// </summary>
    public partial class AeEnrolmentSelectionListControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AeEnrolmentSelectionListControl" /> class.
        /// </summary>
        public AeEnrolmentSelectionListControl()
        {
            // ViewSource is assigned after InitializeComponent, so XAML that reads it during load
            // sees no value yet.
            InitializeComponent();

            ViewSource = new CollectionViewSource
            {
                Source = new ObservableCollection<Selectable<AeEnrolment>>()
            };

            // Sort paths are prefixed with "Item.Employee." because each row is a Selectable
            // wrapper around the enrolment.
            App.ApplyEmployeeOrderingMethod(ViewSource, "Item.Employee.", true);
        }

        /// <summary>
        /// Gets or sets a value indicating whether <see cref="AeEnrolmentSelectionListControl"/> has selection.
        /// </summary>
        public bool HasSelection
        {
            get => (bool)GetValue(HasSelectionProperty);
            set => SetValue(HasSelectionProperty, value);
        }

        /// <summary>
        /// Gets a value indicating whether <see cref="AeEnrolmentSelectionListControl"/> has selection.
        /// </summary>
        public static readonly DependencyProperty HasSelectionProperty =
            DependencyProperty.Register(nameof(HasSelection), typeof(bool), typeof(AeEnrolmentSelectionListControl));

        /// <summary>
        /// Gets or sets the view source.
        /// </summary>
        public CollectionViewSource ViewSource { get; set; }

        /// <summary>
        /// The <see cref="AeEnrolmentSelectionListControl"/> Add Range method.
        /// </summary>
        /// <param name="enrolments">
        /// The <see cref="IEnumerable{T}"/> of <see cref="AeEnrolment"/> items to add.
        /// </param>
        /// <param name="selectedEnrolments">
        /// The <see cref="IEnumerable{T}"/> of selected <see cref="AeEnrolment"/> items.
        /// </param>
        public void AddRange(IEnumerable<AeEnrolment> enrolments, IEnumerable<AeEnrolment> selectedEnrolments)
        {
            // Null entries are skipped. A null selectedEnrolments pre-selects nothing, but a null
            // enrolments throws. There is no duplicate check, so adding the same enrolment twice
            // lists it twice.
            foreach (var e in enrolments.Where(e => e != null))
            {
                ((ObservableCollection<Selectable<AeEnrolment>>)ViewSource.Source).Add(
                    new Selectable<AeEnrolment>(e, selectedEnrolments?.Contains(e) == true));
            }

            // Recomputed so HasSelection reflects the pre-selected rows straight away.
            OnSelectionChanged();
        }

        /// <summary>
        /// The <see cref="AeEnrolmentSelectionListControl"/> remove method.
        /// </summary>
        /// <param name="employee">
        /// The <see cref="Employee"/>.
        /// </param>
        public void Remove(Employee employee)
        {
            // Only the first row whose employee matches with == is removed. The selection state is
            // recomputed even when nothing matched.
            var enrolment = ((ObservableCollection<Selectable<AeEnrolment>>)ViewSource.Source).FirstOrDefault(
                e => e.Item.Employee == employee);

            if (enrolment != null)
            {
                ((ObservableCollection<Selectable<AeEnrolment>>)ViewSource.Source).Remove(enrolment);
            }

            OnSelectionChanged();
        }

        /// <summary>
        /// The <see cref="AeEnrolmentSelectionListControl"/> clear method.
        /// </summary>
        public void Clear()
        {
            ((ObservableCollection<Selectable<AeEnrolment>>)ViewSource.Source).Clear();

            OnSelectionChanged();
        }

        /// <summary>
        /// Reads the view rather than the source, so only rows the view exposes count. This method,
        /// select all, select none and GetSelectedEnrolments all work this way.
        /// </summary>
        private void OnSelectionChanged() => HasSelection = ((IEnumerable)ViewSource.View)
            .Cast<Selectable<AeEnrolment>>().Any(e => e.IsSelected);

        private void SelectAll_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            foreach (var e in ((IEnumerable)ViewSource.View).Cast<Selectable<AeEnrolment>>())
            {
                e.IsSelected = true;
            }

            OnSelectionChanged();
        }

        private void SelectNone_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            foreach (var e in ((IEnumerable)ViewSource.View).Cast<Selectable<AeEnrolment>>())
            {
                e.IsSelected = false;
            }

            OnSelectionChanged();
        }

        /// <summary>
        /// Raised when a row's binding writes back to its source, so toggling a single checkbox
        /// keeps HasSelection current.
        /// </summary>
        private void ItemsControl_SelectionChanged(object sender, DataTransferEventArgs args) => OnSelectionChanged();

        /// <summary>
        /// The <see cref="AeEnrolmentSelectionListControl"/> get selected enrolments method.
        /// </summary>
        /// <returns>
        /// An <see cref="IEnumerable{T}"/> of <see cref="AeEnrolment"/> items.
        /// </returns>
        public IEnumerable<AeEnrolment> GetSelectedEnrolments() => ((IEnumerable)ViewSource.View)
            .Cast<Selectable<AeEnrolment>>().Where(e => e.IsSelected).Select(e => e.Item);
    }
}
