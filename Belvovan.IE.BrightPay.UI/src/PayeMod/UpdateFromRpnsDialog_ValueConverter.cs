/*
 * Formats values for one-way display. Null becomes a dash, decimals become a euro amount with two
 * decimals, booleans become Yes/No, enums become their description and dates become
 * day/month/year. Strings and ints come back as text, and any other type is returned unchanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Belvovan.IE.BrightPay.UI.PayeMod {
  using Belvovan.BrightPay.Cloud.Data;
  using Belvovan.Utilities;
  using Belvovan.Windows;


  class UpdateFromRpnsDialog_ValueConverter: IValueConverter {

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
      if ( value == null ) {
        return "–";
      }

      // The format uses the current culture, so with comma grouping 1234.5 shows as "€1,234.50".
      if ( value is decimal ) {
        return string.Format("{0}{1:N02}", "€", (decimal)value);
      }

      if ( value is bool ) {
        return ( (bool)value ) ? "Yes" : "No";
      }

      if ( value is string ) {
        return (string)value;
      }

      if ( value is Enum ) {
        return EnumUtilities.GetDescription((Enum)value);
      }

      if ( value is DateTime ) {
        return ( (DateTime)value ).ToString("dd/MM/yyyy");
      }

      if ( value is int ) {
        return ( (int)value ).ToString();
      }

      return value;
    }

    /// <summary>
    /// This always returns null, so the converter suits only one-way bindings.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
      return null;
    }
  }
}
