/*
 * Code-behind for a single calendar day control; it only loads its XAML layout.
 */
using System.Globalization;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Employers.Calendar;

public partial class DayControl : UserControl
{
    public DayControl()
    {
        InitializeComponent();
    }
}
