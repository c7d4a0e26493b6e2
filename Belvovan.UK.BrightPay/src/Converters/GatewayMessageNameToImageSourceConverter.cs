/*
 * Picks an icon path for a gateway message from its name, for WPF bindings; values that are not
 * strings give null, and converting back always gives null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Belvovan.UK.BrightPay.Converters
{
	internal class GatewayMessageNameToImageSourceConverter : IValueConverter
	{
		public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			String name = value as String;
			if (name == null)
				return null;

			// Order matters: a name containing both "Cancel" and "Request" gets the cancelled
			// icon.
			if (name.Contains("Cancel"))
				return "/Resources/Images/Icons/cancelled-message-32x32.png";
			else if (name.Contains("Request") || name.Contains("Poll"))
				return "/Resources/Images/Icons/sent-message-32x32.png";
			else
				return "/Resources/Images/Icons/received-message-32x32.png";
		}

		public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			return null;
		}
	}
}
