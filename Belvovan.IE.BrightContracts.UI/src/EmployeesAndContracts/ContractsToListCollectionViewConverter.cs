/*
 * Turns a bound sequence of contracts into a WPF ListCollectionView sorted by contract date,
 * newest first, for one-way binding; ConvertBack returns null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Belvovan.IE.BrightContracts.UI.EmployeesAndContracts
{
    public class ContractsToListCollectionViewConverter : IValueConverter
    {

        public object Convert(object value,
                                Type targetType,
                                object parameter,
                                CultureInfo culture)
        {
            // The value must be an IEnumerable of Data.Contract: anything else fails the cast, and
            // null makes OrderByDescending throw. The sorted items are copied once into a new
            // ObservableCollection, so the view shows a snapshot and later changes to the source
            // collection are not reflected.
            ListCollectionView listCollectionView =
                new ListCollectionView(new ObservableCollection<Data.Contract>(((IEnumerable<Data.Contract>)value).
                                            OrderByDescending(e => e.DateOfContract)));
            return listCollectionView;
        }

        public object ConvertBack(object value,
                                    Type targetType,
                                    object parameter,
                                    CultureInfo culture)
        {
            return null;
        }
    }
}
