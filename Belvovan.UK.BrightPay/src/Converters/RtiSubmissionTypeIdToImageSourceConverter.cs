using System;
using System.Printing;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;
using System.Globalization;

namespace Belvovan.UK.BrightPay.Converters
{
    /// <summary>
    /// Converts an object value into an image source.
    /// </summary>
    class RtiSubmissionTypeIdToImageSourceConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        /// <summary>
        /// Converts an object value into an image source.
        /// </summary>
        /// <param name="values">The value to convert.</param>
        /// <param name="targetType">The target type to which the converter is trying to convert to.</param>
        /// <param name="parameter">An optional parameter to use in the converter.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>An image source for the icon of the submission type.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Exactly two values are expected: a boxed Int64 type id and a Boolean flag. Any other
            // shape falls back to the generic submission icon. That includes
            // DependencyProperty.UnsetValue while the bindings are unresolved, and an id boxed as
            // Int32.
            if (values == null || values.Length != 2 || !(values[0] is Int64) || !(values[1] is Boolean))
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/rti-submission-32x32.png"));
            }

            Int64 id = (Int64)values[0];
            // Only type 2 looks at the flag. False gives the fps icon, and true gives the same eyu
            // icon that type 5 uses.
            if (id == RtiSubmissionTypeId.Fps)
            {
                if (!(Boolean)values[1])
                {
                    return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/fps-32x32.png"));
                }
                return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/eyu-32x32.png"));
            }
            if (id == RtiSubmissionTypeId.Eps)
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/eps-32x32.png"));
            }
            if (id == RtiSubmissionTypeId.Eas)
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/eas-32x32.png"));
            }
            if (id == RtiSubmissionTypeId.Nvr)
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/nvr-32x32.png"));
            }
            if (id == RtiSubmissionTypeId.Eyu)
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/eyu-32x32.png"));
            }

            // Ids outside 1 to 5 give no image at all, unlike malformed input, which gets the
            // generic icon.
            return null;
        }

        /// <summary>
        /// Convert a target value into a source value.
        /// </summary>
        /// <remarks>Not supported by this converter.</remarks>
        /// <param name="value">The value to convert</param>
        /// <param name="targetTypes">The target type to which the converter is trying to convert to, in this case a string.</param>
        /// <param name="parameter">An optional parameter to use in the converter.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Always null.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way converter: nothing is ever converted back.
            return null;
        }

        #endregion

    }
}
