using System;
using System.Globalization;

namespace Belvovan.Windows.Validation
{
    /// <summary>
    /// A date from Minimum (inclusive) up to Maximum (exclusive); either limit may be left null.
    /// For example, Minimum 6 April and Maximum 6 April of the next year accept one tax year.
    /// </summary>
    public class DateRangeValidationRule : ValidationRule
    {
        public DateTime? Minimum { get; set; }

        public DateTime? Maximum { get; set; }

        public DateRangeValidationRule()
        {
            this.Message = "The date entered is outside the allowed range.";
        }

        public override bool Process(object value, CultureInfo cultureInfo)
        {
            DateTime date;
            if (value is DateTime dateTime)
                date = dateTime;
            else if (!DateTime.TryParse(value.ToString(), cultureInfo, DateTimeStyles.None, out date))
                return false;
            return (!Minimum.HasValue || date >= Minimum.Value) && (!Maximum.HasValue || date < Maximum.Value);
        }
    }
}
