/*
 * Maps a pair of nullable ids, a period type id and a revenue period type id, to the matching
 * object in the shared PeriodTypes list, and splits a selected object back into the two ids. The
 * period type id takes precedence when both are set.
 */
using System;
using System.Windows;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using Belvovan.IE.BrightPay.Data;

namespace Belvovan.IE.BrightPay.UI.Analysis
{
    class PayslipReportPeriodTypeConverter : IMultiValueConverter
    {
        /// <summary>
        /// Holds both PeriodType and RevenuePeriodType objects and must be filled before Convert
        /// runs.
        /// </summary>
        internal static List<Object> PeriodTypes { get; set; }

        public object Convert(Object[] values, Type targetType, Object parameter, CultureInfo culture)
        {
            if (values is null || values.Contains(DependencyProperty.UnsetValue))
                return null;

            var periodTypeId = (long?)values[0];
            var revenuePeriodTypeId = (long?)values[1];

            if (periodTypeId is not null)
                return PeriodTypes.OfType<PeriodType>().First(e => e.Id == periodTypeId.Value);
            if (revenuePeriodTypeId is not null)
                return PeriodTypes.OfType<RevenuePeriodType>().First(e => e.Id == revenuePeriodTypeId.Value);

            return null;
        }

        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, CultureInfo culture)
        {
            // Only one of the two ids comes back non-null; for example, a RevenuePeriodType with
            // Id 4 gives { null, 4 }, which clears the period type id.
            return new Object[] { (value as PeriodType)?.Id, (value as RevenuePeriodType)?.Id };
        }
    }
}
