/*
 * Code-behind for the FreeAgent journal settings view; Mapping reads the DataContext as a
 * NominalLedgerMapping and is null for any other type.
 */
using System.Windows;
using System.Windows.Controls;

using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll.Journals.FreeAgent
{
    /// <summary>
    /// Interaction logic for FreeAgentJournalSettingsControl.xaml
    /// </summary>
    public partial class FreeAgentJournalSettingsControl : UserControl
    {
        protected NominalLedgerMapping Mapping { get { return DataContext as NominalLedgerMapping; } }

        public FreeAgentJournalSettingsControl()
        {
            InitializeComponent();
        }
    }
}
