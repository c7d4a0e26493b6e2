using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Belvovan.UK.BrightContracts.Data;

namespace Belvovan.UK.BrightContracts.UI.Handbooks
{
    /// <summary>
    /// The handbook screen's tree: a section's child sections in their order.
    /// </summary>
    public class HandbookSectionsToListCollectionViewConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new ListCollectionView(new ObservableCollection<HandbookSection>(((IEnumerable<HandbookSection>) value).OrderBy(e => e.Order)));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
