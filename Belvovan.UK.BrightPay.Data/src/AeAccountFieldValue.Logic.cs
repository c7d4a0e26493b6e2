using System;
using System.Globalization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class AeAccountFieldValue
    {
        // A provider field's value is held as text; these read it (null when the payslip has no value for the field).

        public static string GetString(AeAccountFieldValue value)
        {
            return value?.Value;
        }

        public static bool GetBoolean(AeAccountFieldValue value, bool defaultValue)
        {
            return bool.TryParse(value?.Value, out bool result) ? result : defaultValue;
        }

        public static string GetDecimalString(AeAccountFieldValue value, string format)
        {
            return decimal.TryParse(value?.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result) ? result.ToString(format) : null;
        }

        public static string GetDateTimeString(AeAccountFieldValue value, string format)
        {
            return DateTime.TryParse(value?.Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result) ? result.ToString(format) : null;
        }
    }
}
