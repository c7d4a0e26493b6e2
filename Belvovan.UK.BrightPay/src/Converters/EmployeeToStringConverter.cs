using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Properties;

namespace Belvovan.UK.BrightPay.Converters
{
    /// <summary>
    /// An employee (name, middle name, surname, title, works number and National Insurance number,
    /// bound in that order) as the display style the user chose shows it.
    /// </summary>
    public class EmployeeToStringConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string first = values.Length > 0 ? values[0] as string : null;
            string middle = values.Length > 1 ? values[1] as string : null;
            string last = values.Length > 2 ? values[2] as string : null;

            switch (Settings.Default.EmployeeNameDisplayStyle)
            {
                case EmployeeNameDisplayStyle.First: return Join(first);
                case EmployeeNameDisplayStyle.Last: return Join(last);
                case EmployeeNameDisplayStyle.FirstInitialLast: return Join(Initial(first), last);
                case EmployeeNameDisplayStyle.FirstMiddleLast: return Join(first, middle, last);
                case EmployeeNameDisplayStyle.FirstMiddleInitialLast: return Join(first, Initial(middle), last);
                case EmployeeNameDisplayStyle.FirstInitialMiddleInitialLast: return Join(Initial(first), Initial(middle), last);
                case EmployeeNameDisplayStyle.LastFirst: return JoinLastFirst(last, first);
                case EmployeeNameDisplayStyle.LastFirstInitial: return JoinLastFirst(last, Initial(first));
                case EmployeeNameDisplayStyle.LastFirstMiddle: return JoinLastFirst(last, Join(first, middle));
                case EmployeeNameDisplayStyle.LastFirstMiddleInitial: return JoinLastFirst(last, Join(first, Initial(middle)));
                case EmployeeNameDisplayStyle.LastFirstInitialMiddleInitial: return JoinLastFirst(last, Join(Initial(first), Initial(middle)));
                case EmployeeNameDisplayStyle.WorksNumber: return values.Length > 4 ? values[4] as string : null;
                case EmployeeNameDisplayStyle.NationalInsuranceNumber: return values.Length > 5 ? values[5] as string : null;
                default: return Join(first, last);
            }
        }

        private static string Initial(string name)
        {
            return string.IsNullOrWhiteSpace(name) ? null : name.Trim().Substring(0, 1) + ".";
        }

        private static string Join(params string[] parts)
        {
            return string.Join(" ", parts.Where(e => !string.IsNullOrWhiteSpace(e)).Select(e => e.Trim()));
        }

        private static string JoinLastFirst(string last, string rest)
        {
            return string.IsNullOrWhiteSpace(rest) ? Join(last) : string.IsNullOrWhiteSpace(last) ? rest : last.Trim() + ", " + rest;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
