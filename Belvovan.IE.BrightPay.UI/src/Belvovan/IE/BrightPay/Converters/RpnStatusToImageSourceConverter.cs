using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Belvovan.IE.BrightPay.Data;

namespace Belvovan.IE.BrightPay.Converters
{
  /// <summary>
  /// RpnStatusToImageSourceConverter
  /// </summary>
  public class RpnStatusToImageSourceConverter : IMultiValueConverter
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
      // Expects exactly two bound values in order: an exclude flag, then an RpnStatus. Any other
      // shape yields null.
      if (values == null || values.Length != 2)
        return null;

      if (!(values[0] is bool))
        return null;

      if (!(values[1] is RpnStatus))
        return null;

      var exclude = (bool)values[0];
      var rpnStatus = (RpnStatus)values[1];

      // The flag works opposite to the PSR converter: only when it is set do errors warn and
      // Complete earn a tick.
      if (exclude)
      {
        if (rpnStatus == RpnStatus.Exception || rpnStatus == RpnStatus.Error)
          return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/warning-16x16.png"));

        if (rpnStatus == RpnStatus.Complete)
          return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/green-tick-16x16.png"));
      }

      // Every unset flag, and any other status, falls back to the dash icon.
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
      return null;
    }

    #endregion
  }
}
