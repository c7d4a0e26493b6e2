/*
 * Code-behind for the Twinfield journal settings view that only loads its markup; Mapping casts
 * the DataContext to NominalLedgerMapping and gives null for any other type.
 */
using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll.Journals.Twinfield
{
    /// <summary>
    /// Interaction logic for TwinfieldJournalSettingsControl.xaml
    /// </summary>
    public partial class TwinfieldJournalSettingsControl : UserControl
    {
        protected NominalLedgerMapping Mapping { get { return DataContext as NominalLedgerMapping; } }

        public TwinfieldJournalSettingsControl()
        {
            InitializeComponent();
        }
    }
}
