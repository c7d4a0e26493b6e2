/*
 * Turns a two-value WPF multi-binding, a bool flag followed by a PsrStatus, into a 16x16 icon
 * loaded from the application's pack resources. With the flag set, Accepted gets the tick and
 * every other status the dash. With the flag clear, not-sent/rejected, pending and failed states
 * get the warning icon instead. ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Belvovan.IE.BrightPay.Data;

namespace Belvovan.IE.BrightPay.Converters
{
  /// <summary>
  /// PsrStatusToImageSourceConverter
  /// </summary>
  public class PsrStatusToImageSourceConverter : IMultiValueConverter
  {
    #region Public methods

    /// <summary>
    /// Convert
    /// </summary>
    /// <param name="values">The values.</param>
    /// <param name="targetType">Type of the target.</param>
    /// <param name="parameter">The parameter.</param>
    /// <param name="culture">The culture.</param>
    /// <returns>System.Object</returns>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      // Order and count matter: the flag must come first and the status second, and any other
      // shape gives null rather than an exception.
      if (values == null || values.Length != 2)
        return null;

      if (!(values[0] is bool))
        return null;

      if (!(values[1] is PsrStatus))
        return null;

      // The type checks above guarantee that both unboxing casts succeed.
      var exclude    = (bool) values[0];
      var psrStatus = (PsrStatus) values[1];

      // With the flag set, warnings are never shown; for example, Failed gets the dash here
      // instead of the warning it would get below.
      if (exclude)
      {
        if (psrStatus == PsrStatus.Accepted)
          return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/green-tick-16x16.png"));

        return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/ndash-16x16.png"));
      }

      if (psrStatus == PsrStatus.NotSentOrRejected || psrStatus == PsrStatus.Pending || psrStatus == PsrStatus.Failed)
        return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/warning-16x16.png"));

      if (psrStatus == PsrStatus.Accepted)
        return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/green-tick-16x16.png"));

      // Reached for any PsrStatus other than the four named above.
      return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/ndash-16x16.png"));
    }

    /// <summary>
    /// ConvertBack
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="targetTypes">The target types.</param>
    /// <param name="parameter">The parameter.</param>
    /// <param name="culture">The culture.</param>
    /// <returns>array of System.Object</returns>
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      // The icon cannot be mapped back to the flag and status.
      return null;
    }

    #endregion
  }
}
