/*
 * Lets a user edit a shared parental leave for adoption record taken from DataContext. On Loaded
 * it copies the record's blocks into its own Blocks collection and subscribes to the record's
 * BlockAdded and BlockRemoved events, which keep that collection in step from then on; Dispose
 * removes the subscriptions. Four nullable date properties hold the record's dates. Each
 * SourceUpdated handler writes one of them back to the record when it has a value.
 * IsValidParentingLeave leaves the checking to the record and reports any failure in a dialog.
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
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Employees.Calendar
{
    public partial class SharedParentalLeaveForAdoptionControl : Belvovan.UK.BrightPay.Controls.UserControl, IParentingLeaveControl, IDisposable
    {
        /// <summary>
        /// Held as DateTime? so they can stay empty; their values reach the record only through the
        /// SourceUpdated handlers below.
        /// </summary>
        public static readonly DependencyProperty NullableMatchingDateProperty = DependencyProperty.Register(
            "NullableMatchingDate", typeof (DateTime?), typeof (SharedParentalLeaveForAdoptionControl));

        public static readonly DependencyProperty NullablePlacementDateProperty = DependencyProperty.Register(
            "NullablePlacementDate", typeof (DateTime?), typeof (SharedParentalLeaveForAdoptionControl));

        public static readonly DependencyProperty NullableStatutoryAdoptionPayStartDateProperty = DependencyProperty
            .Register("NullableStatutoryAdoptionPayStartDate", typeof (DateTime?),
                typeof (SharedParentalLeaveForAdoptionControl));

        public static readonly DependencyProperty NullableStatutoryAdoptionPayEndDateProperty = DependencyProperty
            .Register("NullableStatutoryAdoptionPayEndDate", typeof (DateTime?), typeof (SharedParentalLeaveForAdoptionControl));

        public DateTime? NullableMatchingDate
        {
            get { return (DateTime?) GetValue(NullableMatchingDateProperty); }
            set { SetValue(NullableMatchingDateProperty, value); }
        }

        public DateTime? NullablePlacementDate
        {
            get { return (DateTime?) GetValue(NullablePlacementDateProperty); }
            set { SetValue(NullablePlacementDateProperty, value); }
        }

        public DateTime? NullableStatutoryAdoptionPayStartDate
        {
            get { return (DateTime?) GetValue(NullableStatutoryAdoptionPayStartDateProperty); }
            set { SetValue(NullableStatutoryAdoptionPayStartDateProperty, value); }
        }

        public DateTime? NullableStatutoryAdoptionPayEndDate
        {
            get { return (DateTime?) GetValue(NullableStatutoryAdoptionPayEndDateProperty); }
            set { SetValue(NullableStatutoryAdoptionPayEndDateProperty, value); }
        }

        /// <summary>
        /// Filled once in Loaded, then changed only by the BlockAdded and BlockRemoved handlers,
        /// never by re-reading the record.
        /// </summary>
        public ObservableCollection<SharedParentalLeaveForAdoptionBlock> Blocks { get; set; }

        /// <summary>
        /// Casts DataContext on every access, so it is null while DataContext is null and throws if
        /// DataContext is any other type.
        /// </summary>
        private SharedParentalLeaveForAdoption ParentingLeave { get { return (SharedParentalLeaveForAdoption)DataContext; } }

        public SharedParentalLeaveForAdoptionControl()
        {
            // Created before InitializeComponent so the collection already exists while the markup
            // loads.
            Blocks = new ObservableCollection<SharedParentalLeaveForAdoptionBlock>();
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Blocks sharing a start date list the IsPartner false block first, because false
            // sorts before true. ToList takes a snapshot of the record's blocks before copying
            // them.
            foreach (var block in ParentingLeave.Blocks
                .OrderBy(e => e.StartDate)
                .ThenBy(e => e.IsPartner)
                .ToList())
                    Blocks.Add(block);

            ParentingLeave.BlockAdded += IParentingLeaveWithBlocks_BlockAdded;
            ParentingLeave.BlockRemoved += IParentingLeaveWithBlocks_BlockRemoved;

            // For a record that is still being added, the date properties stay null, so the
            // pickers start empty.
            if (ParentingLeave.EntityState != System.Data.Entity.EntityState.Added)
            {
                NullableMatchingDate = ParentingLeave.MatchingDate;
                NullablePlacementDate = ParentingLeave.PlacementDate;
                NullableStatutoryAdoptionPayStartDate = ParentingLeave.StatutoryAdoptionPayStartDate;
                NullableStatutoryAdoptionPayEndDate = ParentingLeave.StatutoryAdoptionPayEndDate;
            }
        }

        public void Dispose()
        {
            // The null check lets Dispose run even after DataContext has been cleared.
            if (ParentingLeave != null)
            {
                ParentingLeave.BlockAdded -= IParentingLeaveWithBlocks_BlockAdded;
                ParentingLeave.BlockRemoved -= IParentingLeaveWithBlocks_BlockRemoved;
            }
        }

        private void AddIParentalLeaveBlock_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Max throws when the record has no blocks. Example: if the latest block ends on 10
            // March, the new block runs from 11 March to 18 March.
            var date = ParentingLeave.Blocks.Max(e => e.EndDate).AddDays(1);

            // The block is not added to Blocks here. Setting SharedParentalLeaveForAdoption is the
            // only link made, so the block shows up only if that link raises the record's
            // BlockAdded event.
            new SharedParentalLeaveForAdoptionBlock
            {
                StartDate = date,
                EndDate = date.AddDays(7),
                SharedParentalLeaveForAdoption = ParentingLeave
            };
        }

        private void IParentingLeaveWithBlocks_BlockAdded(object sender, ItemEventArgs<SharedParentalLeaveForAdoptionBlock> args)
        {
            // Invoke runs the change synchronously on the control's dispatcher thread, which is
            // the thread the bound collection must be changed on.
            Dispatcher.Invoke(() =>
            {
                // args.Item already has the block type, so this cast only filters out a null item.
                var block = args.Item as SharedParentalLeaveForAdoptionBlock;

                if (block == null)
                    return;

                AddBlock(block);
            });
        }

        private void IParentingLeaveWithBlocks_BlockRemoved(object sender, ItemEventArgs<SharedParentalLeaveForAdoptionBlock> args)
        {
            Dispatcher.Invoke(() =>
            {
                var block = args.Item as SharedParentalLeaveForAdoptionBlock;

                if (block == null)
                    return;

                RemoveBlock(block);
            });
        }

        private void AddBlock(SharedParentalLeaveForAdoptionBlock block)
        {
            Blocks.Add(block);
        }

        private void RemoveBlock(SharedParentalLeaveForAdoptionBlock block)
        {
            Blocks.Remove(block);
        }

        public bool IsValidParentingLeave()
        {
            string validationMessage = null;

            // ValidateEditOperation fills validationMessage through the ref argument when it
            // fails.
            if (!ParentingLeave.ValidateEditOperation(ref validationMessage))
            {
                // The dialog is modal and owned by the window that contains this control, so the
                // method returns false only after the user closes it.
                new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = validationMessage,
                    Owner = Window.GetWindow(this)
                }.ShowDialog();

                return false;
            }

            return true;
        }

        public void OnValidationSuccessful()
        {
        }

        private void MatchingDatePicker_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            // Marking the event handled stops it from bubbling to handlers further up the tree.
            args.Handled = true;

            // A cleared picker leaves the record's previous date in place.
            if (NullableMatchingDate.HasValue)
                ParentingLeave.MatchingDate = NullableMatchingDate.Value;
            // Average weekly earnings are recalculated after every update, including one that
            // cleared the date.
            this._averageWeeklyEarningsControl.Settings.Recalculate();
        }

        private void PlacementDatePicker_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            args.Handled = true;

            if (NullablePlacementDate.HasValue)
                ParentingLeave.PlacementDate = NullablePlacementDate.Value;
        }

        private void StatutoryAdoptionPayStartDatePicker_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            args.Handled = true;

            if (NullableStatutoryAdoptionPayStartDate.HasValue)
                ParentingLeave.StatutoryAdoptionPayStartDate = NullableStatutoryAdoptionPayStartDate.Value;
        }

        private void StatutoryAdoptionPayEndDatePicker_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            args.Handled = true;

            if (NullableStatutoryAdoptionPayEndDate.HasValue)
                ParentingLeave.StatutoryAdoptionPayEndDate = NullableStatutoryAdoptionPayEndDate.Value;
        }
    }
}
