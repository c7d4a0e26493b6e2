using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Belvovan.IE.BrightPay.Controls;
using Belvovan.IE.BrightPay.Data;
using Belvovan.Windows.Controls;

namespace Belvovan.IE.BrightPay.UI.AutoEnrolment
{
    public partial class AecsLogsDialog : Belvovan.IE.BrightPay.Controls.Window
    {
        /// <summary>
        /// Behaviour and its parameter are stored for use outside this file; nothing here reads
        /// them.
        /// </summary>
        internal AecsLogsDialogBehaviour Behaviour { get; set; }
        internal object BehaviourParameter { get; set; }
        private readonly Period _initialSelectedPeriod;
        public CollectionViewSource PeriodsViewSource { get; set; }

        public AecsLogsDialog(Period period) : this(period, AecsLogsDialogBehaviour.None, null)
        {
        }

        public AecsLogsDialog(Period period, AecsLogsDialogBehaviour behaviour) : this(period, behaviour, null)
        {
        }

        public AecsLogsDialog(Period period, AecsLogsDialogBehaviour behaviour, object param)
        {
            _initialSelectedPeriod = period;
            Behaviour = behaviour;
            BehaviourParameter = param;

            // The view source wraps an initially empty collection; periods are added on Load, when
            // the entity context is used.
            PeriodsViewSource = new CollectionViewSource
            {
                Source = new ObservableCollection<Period>()
            };

            // Newest periods first; periods that share an end date are ordered by period type.
            PeriodsViewSource.SortDescriptions.Add(new SortDescription("EndDate", ListSortDirection.Descending));
            PeriodsViewSource.SortDescriptions.Add(new SortDescription("PeriodTypeId", ListSortDirection.Ascending));

            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= Window_Loaded;

            // Lists only periods that have at least one Aecs.
            foreach (var period in Entities.Local<Period>().Where(x => x.Aecss.Any()))
            {
                ((ObservableCollection<Period>)PeriodsViewSource.Source).Add(period);
            }

            // The initial period is selected only if it appears in the list, so a period with no
            // submissions leaves nothing selected.
            if (_initialSelectedPeriod != null
                && ((ObservableCollection<Period>)PeriodsViewSource.Source).Contains(_initialSelectedPeriod))
            {
                _listBox.SelectedItem = _initialSelectedPeriod;
            }
        }
    }
}
