/*
 * Picks a brush for a submission type shown in a multi-binding, where values[0] is the Int64 type
 * id and values[1] a Boolean that only FPS uses. Any unknown id or badly shaped input yields null,
 * and ConvertBack returns null, so the converter works one way only.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.Converters
{
    public class RtiSubmissionTypeIdToBrushConverter : IMultiValueConverter
    {
        public Object Convert(Object[] values, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Exactly two values are needed, in this order and with these exact types: an Int32 id
            // or an unset source gives null rather than an exception.
            if (values == null || values.Length != 2 || !(values[0] is Int64) || !(values[1] is Boolean))
            {
                return null;
            }

            Int64 rtiSubmissionTypeId = (Int64)values[0];

            if (rtiSubmissionTypeId == RtiSubmissionTypeId.Eas)
            {
                return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#d4c107")); // yellow
            }
            else
                if (rtiSubmissionTypeId == RtiSubmissionTypeId.Fps)
                {
                    // Only FPS reads the flag: true gives the same purple as EYU, and false gives
                    // blue.
                    return new SolidColorBrush((Color)ColorConverter.ConvertFromString((Boolean)values[1] ? "#943d7d" : "#0e6eb6")); // blue or purple
                }
            else
                if (rtiSubmissionTypeId == RtiSubmissionTypeId.Eps)
                {
                    return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2b7800")); // green
                }
            else
                if (rtiSubmissionTypeId == RtiSubmissionTypeId.Nvr)
                {
                    return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#c42315")); // red
                }
            else
                if (rtiSubmissionTypeId == RtiSubmissionTypeId.Eyu)
                {
                    return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#943d7d")); // purple
                }
            else
            {
                return null;
            }
        }

        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
