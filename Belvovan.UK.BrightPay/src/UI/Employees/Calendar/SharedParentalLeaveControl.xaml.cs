/*
 * Edits one shared parental leave record taken from DataContext. Its blocks are mirrored into the
 * observable Blocks list, and its key dates are held in nullable dependency properties that are
 * copied back to the record when a bound picker pushes a value. Loaded fills Blocks in sorted
 * order and subscribes to the record's BlockAdded and BlockRemoved events, whose handlers run on
 * the UI thread. Dispose removes those subscriptions. Validation shows the record's own error
 * message in a modal dialog.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Controls;
using Window = System.Windows.Window;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Employees.Calendar
{
    public partial class SharedParentalLeaveControl : UserControl, IParentingLeaveControl, IDisposable
    {
        public static readonly DependencyProperty NullableExpectedBirthDateProperty = DependencyProperty.Register("NullableExpectedBirthDate", typeof(DateTime?), typeof(SharedParentalLeaveControl));
        public DateTime? NullableExpectedBirthDate
        {
            get { return (DateTime?)GetValue(NullableExpectedBirthDateProperty); }
            set { SetValue(NullableExpectedBirthDateProperty, value); }
        }

        public static readonly DependencyProperty NullableStatutoryMaternityPayStartDateProperty = DependencyProperty.Register("NullableStatutoryMaternityPayStartDate", typeof(DateTime?), typeof(SharedParentalLeaveControl));
        public DateTime? NullableStatutoryMaternityPayStartDate
        {
            get { return (DateTime?)GetValue(NullableStatutoryMaternityPayStartDateProperty); }
            set { SetValue(NullableStatutoryMaternityPayStartDateProperty, value); }
        }

        public static readonly DependencyProperty NullableStatutoryMaternityPayEndDateProperty = DependencyProperty.Register("NullableStatutoryMaternityPayEndDate", typeof(DateTime?), typeof(SharedParentalLeaveControl));
        public DateTime? NullableStatutoryMaternityPayEndDate
        {
            get { return (DateTime?)GetValue(NullableStatutoryMaternityPayEndDateProperty); }
            set { SetValue(NullableStatutoryMaternityPayEndDateProperty, value); }
        }

        /// <summary>
        /// After loading, this list follows the record's events, so a block added later is appended
        /// at the end rather than placed in date order.
        /// </summary>
        public ObservableCollection<SharedParentalLeaveBlock> Blocks { get; set; }

        private SharedParentalLeave ParentingLeave => (SharedParentalLeave)DataContext;

        public SharedParentalLeaveControl()
        {
            // The collection is created before InitializeComponent, so it exists when the XAML is
            // loaded.
            Blocks = new ObservableCollection<SharedParentalLeaveBlock>();
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // The sort is by start date and then by IsPartner, with false before true. For
            // example, two blocks starting on the same day list the non-partner block first.
            foreach (var item in ParentingLeave.Blocks.OrderBy(e => e.StartDate).ThenBy(e => e.IsPartner))
            {
                Blocks.Add(item);
            }
            // These subscriptions are removed in Dispose.
            ParentingLeave.BlockAdded += IParentingLeaveWithBlocks_BlockAdded;
            ParentingLeave.BlockRemoved += IParentingLeaveWithBlocks_BlockRemoved;

            // For a newly added record the date properties keep their null default, so the pickers
            // start empty instead of showing the record's current values.
            if (ParentingLeave.EntityState != System.Data.Entity.EntityState.Added)
            {
                NullableExpectedBirthDate = ParentingLeave.ExpectedBirthDate;                
                NullableStatutoryMaternityPayStartDate = ParentingLeave.StatutoryMaternityPayStartDate;                
                NullableStatutoryMaternityPayEndDate = ParentingLeave.StatutoryMaternityPayEndDate;                
            }
        }

        public void Dispose()
        {
            // The null check lets Dispose run even when DataContext was never set or has been
            // cleared.
            if(ParentingLeave != null)
            {
                ParentingLeave.BlockAdded -= IParentingLeaveWithBlocks_BlockAdded;
                ParentingLeave.BlockRemoved -= IParentingLeaveWithBlocks_BlockRemoved;
            }
        }                          

        private void AddIParentalLeaveBlock_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Max throws InvalidOperationException if the record has no blocks. For example, a
            // latest end of 10 March gives a new block from 11 to 17 March, seven days inclusive.
            var maxEndDate = ParentingLeave.Blocks.Max(e => e.EndDate).AddDays(1);

            var block = new SharedParentalLeaveBlock();
            block.StartDate = maxEndDate;
            block.EndDate = maxEndDate.AddDays(6);
            // Setting the back-reference is the only step here that links the block to the record.
            // The block reaches Blocks only if the record then raises BlockAdded.
            block.SharedParentalLeave = ParentingLeave;            
        }

        private void IParentingLeaveWithBlocks_BlockAdded(object sender, ItemEventArgs<SharedParentalLeaveBlock> args)
        {
            // Invoke runs the update synchronously on the UI thread, and the thread that raised
            // the event waits until it finishes.
            Dispatcher.Invoke(new Action(() =>
            {
                // The pattern test also drops a null item.
                if (args.Item is SharedParentalLeaveBlock block)
                {
                    AddBlock(block);
                }
            }));
        }

        private void IParentingLeaveWithBlocks_BlockRemoved(object sender, ItemEventArgs<SharedParentalLeaveBlock> args)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (args.Item is SharedParentalLeaveBlock block)
                {
                    RemoveBlock(block);
                }
            }));
        }

        private void AddBlock(SharedParentalLeaveBlock block)
        {
            Blocks.Add(block);
        }

        private void RemoveBlock(SharedParentalLeaveBlock block)
        {
            Blocks.Remove(block);
        }

        public bool IsValidParentingLeave()
        {
            string message = null;
            // When the call returns false, message is filled by reference.
            if (ParentingLeave.ValidateEditOperation(ref message) == false)
            {
                var messageDialog = new MessageDialog()
                {
                    Title = BrightPayApplication.ProductTitle,
                    Message = message,
                    Owner = Window.GetWindow(this),
                };
                messageDialog.ShowDialog();
                // Returns only after the user closes the message dialog.
                return false;
            }
            return true;
        }

        /// <summary>
        /// No follow-up work is done after validation for this leave type.
        /// </summary>
        public void OnValidationSuccessful()
        {
        }

        private void ExpectedBirthDatePicker_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs args)
        {
            // Handled stops SourceUpdated from going further up the tree. Clearing a picker leaves
            // the record's previous date in place, because only non-null values are copied.
            args.Handled = true;
            if (NullableExpectedBirthDate.HasValue)
            {
                ParentingLeave.ExpectedBirthDate = NullableExpectedBirthDate.Value;
            }
            // Earnings are recalculated even when the date was cleared and the record was left
            // unchanged.
            _averageWeeklyEarningsControl.Settings.Recalculate();
        }

        private void StatutoryMaternityPayStartDatePicker_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs args)
        {
            args.Handled = true;
            // A cleared picker leaves the record's stored start date as it was.
            if (NullableStatutoryMaternityPayStartDate.HasValue)
            {
                ParentingLeave.StatutoryMaternityPayStartDate = NullableStatutoryMaternityPayStartDate.Value;
            }
        }

        private void StatutoryMaternityPayEndDatePicker_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs args)
        {
            args.Handled = true;
            // A cleared picker leaves the record's stored end date as it was.
            if (NullableStatutoryMaternityPayEndDate.HasValue)
            {
                ParentingLeave.StatutoryMaternityPayEndDate = NullableStatutoryMaternityPayEndDate.Value;
            }
        }        
    }
}
