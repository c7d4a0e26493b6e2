/*
 * A WPF control edits a paternity leave for adoption record, which it takes as its DataContext,
 * letting the user choose a length of one or two weeks. On load it copies the record's week count
 * into Weeks and, for a newly added record, sets the end date. Later binding source updates
 * recompute the end date and then ask the earnings control to recalculate. Validation hands Weeks
 * to the record and shows any returned message in a modal dialog.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Belvovan.UK.ValdeRia.Data;

using Belvovan.Windows;

namespace Belvovan.UK.ValdeRia.UI.Employees.Calendar
{
    public partial class PaternityLeaveForAdoptionControl : IParentingLeaveControl
    {
        public static readonly DependencyProperty WeeksProperty =
            DependencyProperty.Register(nameof(Weeks), typeof(int), typeof(PaternityLeaveForAdoptionControl),
                new PropertyMetadata(1));

        public int Weeks
        {
            get => (int)GetValue(WeeksProperty);
            set => SetValue(WeeksProperty, value);
        }

        public ObservableCollection<int> WeeksOptions { get; }

        /// <summary>
        /// The cast throws if DataContext holds another type.
        /// </summary>
        private PaternityLeaveForAdoption ParentingLeave => (PaternityLeaveForAdoption)DataContext;

        public PaternityLeaveForAdoptionControl()
        {
            WeeksOptions = new ObservableCollection<int>();

            for (var i = 1; i <= 2; i++)
            {
                WeeksOptions.Add(i);
            }

            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Weeks = ParentingLeave.NumberOfWeeks;

            // Only new records get a computed end date here; existing records keep their stored
            // end date until a binding update.
            if (ParentingLeave.EntityState == System.Data.Entity.EntityState.Added)
            {
                UpdateEndDate();
            }
        }

        private void ParentingLeave_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            // Marking the event handled stops it from bubbling to parent elements.
            args.Handled = true;
            // The end date is set before the recalculation runs.
            UpdateEndDate();
            _averageWeeklyEarningsControl.Settings.Recalculate();
        }

        private void UpdateEndDate()
        {
            // The end day is inclusive: a start of 1 March with Weeks 2 adds 13 days, giving 14
            // March.
            ParentingLeave.EndDate = ParentingLeave.StartDate.AddDays((Weeks * 7) - 1);
        }

        public bool IsValidParentingLeave()
        {
            string message = null;

            // The record fills message through the ref argument when the edit is rejected.
            if (!ParentingLeave.ValidateEditOperation(Weeks, ref message))
            {
                NotifyOfError(message);

                return false;
            }

            return true;
        }

        private void NotifyOfError(string message)
        {
            var dialog = new MessageDialog
            {
                Title = "ValdeRia 2025/26",
                Message = message,
                Owner = Window.GetWindow(this)
            };

            dialog.ShowDialog();
        }

        public void OnValidationSuccessful()
        {
        }
    }
}
