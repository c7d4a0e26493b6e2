using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.UI.Cis
{
    /// <summary>
    /// The details of the subcontractor in the DataContext; saved or reverted as a whole.
    /// </summary>
    public partial class SubcontractorControl : Belvovan.UK.BrightPay.Controls.StateTrackingUserControl
    {
        public SubcontractorControl()
        {
            InitializeComponent();
        }

        /// <summary>Gives the subcontractor shown a made-up trading name and UTR, for trying things out.</summary>
        internal void FillWithRandomData_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (!(DataContext is Subcontractor subcontractor))
                return;

            subcontractor.TradingName = RandomDataUtilities.GetRandomCompanyName();
            subcontractor.Utr = RandomDataUtilities.GetRandomUkUniqueTaxReference();
        }
    }
}
