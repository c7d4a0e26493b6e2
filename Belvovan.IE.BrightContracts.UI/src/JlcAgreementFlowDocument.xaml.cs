using System;
using System.Globalization;
using System.Windows.Data;

namespace Belvovan.IE.BrightContracts.UI
{
    /// <summary>
    /// The printable page of a JLC agreement (the agreement is the DataContext), shown from the
    /// JlcInformation command.
    /// </summary>
    internal partial class JlcAgreementFlowDocument
    {
        public JlcAgreementFlowDocument()
        {
            InitializeComponent();
        }
    }

    /// <summary>An agreement's flag as the page shows it.</summary>
    public class ApplicableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool) value ? "Applicable" : "Not applicable";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
