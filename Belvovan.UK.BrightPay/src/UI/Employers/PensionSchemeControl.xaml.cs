/*
 * Code-behind for an editor whose DataContext is a PensionScheme, with state tracking supplied by
 * the StateTrackingUserControl base. The constructor prepares a view of pension scheme types
 * sorted by Order, and the first Loaded event fills it from Entities. When a newly added scheme is
 * saved, or its add is reverted, the enclosing MainControl's button panel is matched to the
 * pension schemes path; a reverted add also deletes the scheme and clears the DataContext.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Employers
{
    /// <summary>
    /// Interaction logic for PensionSchemeControl.xaml
    /// </summary>
    public partial class PensionSchemeControl : Belvovan.UK.BrightPay.Controls.StateTrackingUserControl
    {
        #region Properties

        private PensionScheme PensionScheme
        {
            // The cast fails if DataContext holds any other type.
            get { return (PensionScheme)DataContext; }
        }

        public CollectionViewSource PensionSchemesTypesViewSource { get; private set; }

        #endregion

        #region Methods

        public PensionSchemeControl()
        {
            DataContextTypeName = "Pension Scheme";

            PensionSchemesTypesViewSource = new CollectionViewSource();
            // This is set up before InitializeComponent, so the property already exists when the
            // XAML loads.
            PensionSchemesTypesViewSource.SortDescriptions.Add(new SortDescription("Order", ListSortDirection.Ascending));

            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void StateTrackingUserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribing means the types are loaded only on the first Loaded, even if the
            // control is loaded again.
            Loaded -= StateTrackingUserControl_Loaded;

            // The types are copied into a new collection, so later changes to
            // Entities.PensionSchemeTypes do not show here.
            PensionSchemesTypesViewSource.Source = new ObservableCollection<PensionSchemeType>(Entities.PensionSchemeTypes);
        }

        private void StateTrackingUserControl_DataContextChanged(object sender, ItemEventArgs<object> args)
        {
            // DataContextNameProperty follows the new DataContext's Name, one way.
            SetBinding(DataContextNameProperty, new Binding("Name") { Source = DataContext, Mode = BindingMode.OneWay });
        }

        private void StateTrackingUserControl_Saved(object sender, StateTrackingEventArgs args)
        {
            if (!args.IsAdd)
                return;

            var mainControl = this.FindAncestor<MainControl>();
            if (mainControl == null)
                return;

            mainControl.ButtonPanel.MatchPathPrefix("Employer/PensionSchemes");
        }

        private void StateTrackingUserControl_Reverting(object sender, StateTrackingEventArgs args)
        {
            if (!args.IsAdd)
                return;

            var mainControl = this.FindAncestor<MainControl>();
            if (mainControl != null)
            {
                mainControl.ButtonPanel.MatchPathPrefix("Employer/PensionSchemes");
            }

            // DataContext is cleared only after the delete and commit, because PensionScheme reads
            // DataContext.
            PensionScheme.Delete(Entities);
            CommitToSource();

            DataContext = null;
        }

        private void UsageTabItem_Selected(object sender, RoutedEventArgs args)
        {
            _usageControl.Refresh();
        }

        #endregion
    }
}
