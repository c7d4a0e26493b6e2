/*
 * Code-behind for a Xero connection status menu item; the constructor only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belvovan.UK.BrightPay.UI.Payroll.Journals.Xero
{
    /// <summary>
    /// Interaction logic for XeroConnectionStatusMenuItem.xaml
    /// </summary>
    public partial class XeroConnectionStatusMenuItem : MenuItem
    {
        public XeroConnectionStatusMenuItem()
        {
            InitializeComponent();
        }
    }
}
