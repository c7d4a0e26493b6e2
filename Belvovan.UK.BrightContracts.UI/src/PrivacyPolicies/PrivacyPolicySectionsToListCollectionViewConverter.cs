/*
 * Turns a set of privacy policy sections into a ListCollectionView sorted by Order, for one-way
 * binding.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Globalization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Belvovan.UK.BrightContracts.Data;

namespace Belvovan.UK.BrightContracts.UI.PrivacyPolicies
{
    public class PrivacyPolicySectionsToListCollectionViewConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The view wraps a sorted copy, so later changes to the source don't show in it; a
            // null value makes OrderBy throw.
            return new ListCollectionView(new ObservableCollection<PrivacyPolicySection>(((IEnumerable<PrivacyPolicySection>)value).OrderBy(e => e.Order)));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back isn't supported; it always returns null.
            return null;
        }
    }
}
