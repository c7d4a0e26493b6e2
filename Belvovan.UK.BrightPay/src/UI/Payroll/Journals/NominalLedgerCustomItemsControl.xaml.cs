/*
 * Shows a nominal ledger mapping's CustomItems as two lists, debits and credits. Both lists come
 * from the one underlying collection, filtered by each item's IsCredit flag. New and Delete
 * commands add or remove items on the mapping and then refresh the view for the item's side.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll.Journals
{
    public partial class NominalLedgerCustomItemsControl : UserControl
    {
        #region NominalLedgerCustomItemsControl

        public NominalLedgerCustomItemsControl()
        {
            // The view sources are created before InitializeComponent so XAML can bind to them.
            // They get their Source and filters only on load, once the DataContext mapping is
            // available.
            DebitItemsViewSource = new CollectionViewSource();
            CreditItemsViewSource = new CollectionViewSource();

            InitializeComponent();
        }

        #endregion

        #region Properties

        public CollectionViewSource DebitItemsViewSource { get; private set; }

        public CollectionViewSource CreditItemsViewSource { get; private set; }

        protected NominalLedgerMapping Mapping
        {
            get
            {
                return DataContext as NominalLedgerMapping;
            }
        }

        #endregion

        #region Event Handlers

        private void UserControl_Loaded(Object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;

            DebitItemsViewSource.Source = Mapping.CustomItems;
            // Items with IsCredit false are shown as debits.
            DebitItemsViewSource.Filter += (_, a) =>
            {
                a.Accepted = !((NominalLedgerCustomItem)a.Item).IsCredit;
            };

            CreditItemsViewSource.Source = Mapping.CustomItems;
            CreditItemsViewSource.Filter += (_, a) =>
            {
                a.Accepted = ((NominalLedgerCustomItem)a.Item).IsCredit;
            };

            // Refreshing both views makes each one show its side of the items already in the
            // collection.
            CreditItemsViewSource.View.Refresh();
            DebitItemsViewSource.View.Refresh();
        }

        private void New_Executed(Object sender, ExecutedRoutedEventArgs args)
        {
            // A parameter that is missing or not a Boolean creates a debit item.
            Boolean isCredit = args.Parameter is Boolean ? (Boolean)args.Parameter : false;
            AddItem(new NominalLedgerCustomItem(Mapping, isCredit));
        }

        private void Delete_Executed(Object sender, ExecutedRoutedEventArgs args)
        {
            NominalLedgerCustomItem item = args.Parameter as NominalLedgerCustomItem;
            // A parameter that is not a NominalLedgerCustomItem is ignored.
            if(item == null)
            {
                return;
            }

            RemoveItem(item);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Only the view whose filter accepts the item is refreshed, chosen by the item's IsCredit
        /// value at the time of the call.
        /// </summary>
        private void AddItem(NominalLedgerCustomItem item)
        {
            Mapping.CustomItems.Add(item);

            if(item.IsCredit)
            {
                CreditItemsViewSource.View.Refresh();
            }
            else
            {
                DebitItemsViewSource.View.Refresh();
            }
        }

        /// <summary>
        /// Mirrors AddItem: the view for the removed item's side is refreshed.
        /// </summary>
        private void RemoveItem(NominalLedgerCustomItem item)
        {
            Mapping.CustomItems.Remove(item);

            if (item.IsCredit)
            {
                CreditItemsViewSource.View.Refresh();
            }
            else
            {
                DebitItemsViewSource.View.Refresh();
            }
        }

        #endregion
    }
}
