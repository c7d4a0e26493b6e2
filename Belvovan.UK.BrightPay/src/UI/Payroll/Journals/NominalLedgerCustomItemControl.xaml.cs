/*
 * Editor for one custom journal item. On its first load it finds the enclosing CreateJournalDialog
 * and blacks out every date before that dialog's FromDate and after its ToDate, so the date picker
 * only offers dates within the journal's range.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI.Payroll.Journals;
using Belvovan.Windows;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.UI.Payroll.Journals
{
    /// <summary>
    /// Interaction logic for NominalLedgerCustomItemControl.xaml
    /// </summary>
    public partial class NominalLedgerCustomItemControl : UserControl
    {
        #region Methods: Constructors

        public NominalLedgerCustomItemControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void UserControl_Loaded(Object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;

            // Outside such a dialog the ancestor is null, and the picker stays unrestricted.
            CreateJournalDialog dialog = this.FindVisualAncestor<CreateJournalDialog>();
            if(dialog != null)
            {
                // The AddDays(-1) here and AddDays(1) below keep FromDate and ToDate themselves
                // selectable.
                _datePicker.BlackoutDates.Add(new CalendarDateRange(DateTimeUtilities.UtcMinValue, dialog.FromDate.AddDays(-1)));
                _datePicker.BlackoutDates.Add(new CalendarDateRange(dialog.ToDate.AddDays(1), DateTimeUtilities.UtcMaxValue));
            }
        }

        #endregion
    }
}
