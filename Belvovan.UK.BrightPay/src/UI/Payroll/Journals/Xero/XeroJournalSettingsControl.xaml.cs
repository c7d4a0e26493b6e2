/*
 * Code-behind for the Xero journal settings view. It exposes XeroTaxRate as a dependency property
 * so the markup can bind to it, and otherwise only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.UI.Payroll.Journals.Xero
{
    /// <summary>
    /// Interaction logic for XeroJournalSettingsControl.xaml
    /// </summary>
    public partial class XeroJournalSettingsControl : UserControl
    {
        public static readonly DependencyProperty XeroTaxRateProperty = DependencyProperty.Register(
            "XeroTaxRate", typeof(string), typeof(XeroJournalSettingsControl));
        public string XeroTaxRate
        {
            get { return (string)GetValue(XeroTaxRateProperty); }
            set { SetValue(XeroTaxRateProperty, value); }
        }

        public XeroJournalSettingsControl()
        {
            InitializeComponent();
        }
    }

}
