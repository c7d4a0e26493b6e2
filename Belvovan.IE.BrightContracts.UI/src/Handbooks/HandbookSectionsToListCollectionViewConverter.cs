using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Belvovan.IE.BrightContracts.UI.Handbooks
{
    /// <summary>
    /// Converts an list of handbook sections to a collection view that is ordered by 
    /// each section's order property
    /// </summary>
    public class HandbookSectionsToListCollectionViewConverter : IValueConverter
    {
        #region IValueConverter Members

        // Converts handbook section collection to list collection view
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Sorts a snapshot of the sections into a new collection, so later changes to the
            // source or to an Order value do not show until the binding converts again. A null
            // value makes OrderBy throw. Sections with equal Order keep their original order.
            var orderedHandbookSections = new ObservableCollection<Data.HandbookSection>(((IEnumerable<Data.HandbookSection>)value).OrderBy(e => e.Order));
            return new ListCollectionView(orderedHandbookSections);
        }

        // Not Implemented but required by IValueConverter interface
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding is one-way in effect, because a converted-back value is always null.
            return null;
        }

        #endregion
    }
}
