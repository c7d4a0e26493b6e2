/*
 * Edits an HmrcPayment bound as the window's data context. When a bound edit reaches the payment,
 * it is recalculated and IsSourceUpdated is set, so the caller can tell that something changed. OK
 * closes the dialog with a true result.
 */
using System.Windows;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Hmrc;

public partial class AdditionalAmountsDialog
{
    public HmrcPayment HmrcPayment => (HmrcPayment)DataContext;

    public bool IsSourceUpdated { get; private set; }

    public AdditionalAmountsDialog(HmrcPayment? hmrcPayment)
    {
        DataContext = hmrcPayment;
        // The date format gives the day without a leading zero, the full month name and a
        // four-digit year.
        Title = $"Additional Amounts - {hmrcPayment.PeriodType} Ending {hmrcPayment.PeriodEndDate:d MMMM yyyy}";
            
        InitializeComponent();
    }

    private void OkButton_Click(object sender, RoutedEventArgs args)
    {
        DialogResult = true;
        Close();
    }

    private void Window_SourceUpdated(object sender, DataTransferEventArgs args)
    {
        HmrcPayment.Calculate(false);
        // Once set, this flag is never cleared, so it reports whether any edit happened during the
        // dialog's lifetime.
        IsSourceUpdated = true;
    }
}
