using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    /// <summary>
    /// Interaction logic for <see cref="ContributionsControl"/>.
    /// </summary>
    public partial class ContributionsControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContributionsControl"/> class.
        /// </summary>
        public ContributionsControl()
        {
            // Created before InitializeComponent so it is already set when the XAML loads.
            ViewSource = new CollectionViewSource
            {
                Source = new ObservableCollection<AeContributionsSubmission>()
            };

            // Newest period end date first.
            ViewSource.SortDescriptions.Add(
                new SortDescription("IPeriod.EndDate", ListSortDirection.Descending));

            InitializeComponent();

            // The refresh is queued on the dispatcher, so it runs after the visibility
            // notification returns rather than inside it.
            IsVisibleChanged += (sender, args) => Dispatcher.BeginInvoke(
                new DependencyPropertyChangedEventHandler(UserControl_IsVisibleChanged), sender, args);
        }

        /// <summary>
        /// Gets or sets the view source.
        /// </summary>
        public CollectionViewSource ViewSource { get; set; }

        /// <summary>
        /// Gets or sets the sum of employee contibution amount.
        /// </summary>
        public decimal SumOfEmployeeContributionAmount
        {
            get => (decimal)GetValue(SumOfEmployeeContributionAmountProperty);
            set => SetValue(SumOfEmployeeContributionAmountProperty, value);
        }

        /// <summary>
        /// The contributions control sum of employee contribution amount property.
        /// </summary>
        public static readonly DependencyProperty SumOfEmployeeContributionAmountProperty =
            DependencyProperty.Register(nameof(SumOfEmployeeContributionAmount), typeof(decimal), typeof(ContributionsControl));

        /// <summary>
        /// Gets or sets the sum of employer contibution amount.
        /// </summary>
        public decimal SumOfEmployerContributionAmount
        {
            get => (decimal)GetValue(SumOfEmployerContributionAmountProperty);
            set => SetValue(SumOfEmployerContributionAmountProperty, value);
        }

        /// <summary>
        /// The contributions control sum of employer contribution amount property.
        /// </summary>
        public static readonly DependencyProperty SumOfEmployerContributionAmountProperty =
            DependencyProperty.Register(nameof(SumOfEmployerContributionAmount), typeof(decimal), typeof(ContributionsControl));

        /// <summary>
        /// Gets or sets the sum of total contibution amount.
        /// </summary>
        public decimal SumOfTotalContributionAmount
        {
            get => (decimal)GetValue(SumOfTotalContributionAmountProperty);
            set => SetValue(SumOfTotalContributionAmountProperty, value);
        }

        /// <summary>
        /// The contributions control sum of total contribution amount property.
        /// </summary>
        public static readonly DependencyProperty SumOfTotalContributionAmountProperty =
            DependencyProperty.Register(nameof(SumOfTotalContributionAmount), typeof(decimal), typeof(ContributionsControl));

        private AeAccount Account => (AeAccount)DataContext;

        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Only refreshes on becoming visible with a DataContext. A DataContext that is not an
            // AeAccount throws on the cast in Refresh.
            if (!IsVisible || DataContext == null)
            {
                return;
            }

            Refresh();
        }

        private void Refresh()
        {
            // Invoke runs synchronously, so the wait cursor is set before the load starts.
            Dispatcher.Invoke(
                System.Windows.Threading.DispatcherPriority.Normal,
                new System.Action(() => Mouse.OverrideCursor = Cursors.Wait));

            var submissionsInView = (ObservableCollection<AeContributionsSubmission>)ViewSource.Source;
            var submissionsInDb = Account.GetContributionsSubmissions();

            // Reconciles rather than replacing the collection, so rows already shown stay as they
            // are. ToList takes a snapshot, because removing from the collection while enumerating
            // it would throw.
            foreach (var e in submissionsInView.Where(e => !submissionsInDb.Contains(e)).ToList())
            {
                submissionsInView.Remove(e);
            }

            // Duplicates in the stored submissions are added only once, since each later copy is
            // already contained.
            foreach (var e in submissionsInDb.Where(e => !submissionsInView.Contains(e)))
            {
                submissionsInView.Add(e);
            }

            // Sums every submission in the source, ignoring any view filter, and gives 0 when
            // there are none. The total is summed from its own property, not as employee plus
            // employer.
            SumOfEmployeeContributionAmount = submissionsInView.Sum(e => e.EmployeeContributionAmount);
            SumOfEmployerContributionAmount = submissionsInView.Sum(e => e.EmployerContributionAmount);
            SumOfTotalContributionAmount = submissionsInView.Sum(e => e.TotalContributionAmount);

            // Reset at Background priority, so the wait cursor stays until pending higher-priority
            // work such as rendering the new rows has run.
            Dispatcher.BeginInvoke(
                System.Windows.Threading.DispatcherPriority.Background, new System.Action(() => Mouse.OverrideCursor = null));
        }
    }
}
