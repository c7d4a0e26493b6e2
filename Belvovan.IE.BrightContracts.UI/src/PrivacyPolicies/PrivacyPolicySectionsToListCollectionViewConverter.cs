/*
 * Turns a bound sequence of privacy policy sections into a WPF list view sorted by Order;
 * converting back always yields null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Belvovan.IE.BrightContracts.Data;

namespace Belvovan.IE.BrightContracts.UI.PrivacyPolicies
{
    public class PrivacyPolicySectionsToListCollectionViewConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Sorts a copy, keeping input order for equal Order values, so later changes to the
            // source are not shown; a null value throws ArgumentNullException and another type
            // throws InvalidCastException.
            return new ListCollectionView(new ObservableCollection<PrivacyPolicySection>(((IEnumerable<PrivacyPolicySection>) value).OrderBy(e => e.Order)));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
