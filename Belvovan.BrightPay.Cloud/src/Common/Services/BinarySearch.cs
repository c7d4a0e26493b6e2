using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvovan.BrightPay.Cloud.Common.Services
{
    /// <summary>
    /// Provides facilities to sort an store items for fast searching.
    /// Useful for list of emmployee ids etc. where they need to be searched frequently.
    /// </summary>
    internal class BinarySearch
    {
        /// <summary>
        /// Adds and item to the list so that the list always remains binary searchable.
        /// Comparision is case insensitive.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="element"></param>
        internal static void Add(List<string> list, string element)
        {
            // The list must already be sorted with TextService.StringComparer. A negative result
            // is the bitwise complement of the insertion point, so inserting there keeps the
            // order. A case-insensitive duplicate is not added.
            int index = list.BinarySearch(element, TextService.StringComparer);

            if (index < 0) //-ve index means not found
            {
                list.Insert(~index, element); //~index is the insertion position;
            }
        }

        /// <summary>
        /// Removes an item from the list so that the list always remains binary searchable.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="element"></param>
        internal static void Remove(List<string> list, string element)
        {
            // Removes one entry that matches element regardless of case. Absent items are ignored.
            int index = list.BinarySearch(element, TextService.StringComparer);

            if (index >= 0) //-ve index means not found
            {
                list.RemoveAt(index);
            }
        }

        /// <summary>
        /// Checks if the list contains the given item, using fast binary search.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        internal static bool Exists(List<string> list, string element)
        {
            int index = list.BinarySearch(element, TextService.StringComparer);
            return index >= 0;
        }

        /// <summary>
        /// Converts a collections to a distinct sorted ist.
        /// </summary>
        /// <param name="collection">The items to add to the list.</param>
        /// <returns>Sorted list containing item form given collection.</returns>
        internal static List<string> GetSortedList(IEnumerable<string> collection)
        {
            // SortedSet drops exact duplicates and orders with the default string comparer, so
            // strings that differ only in case are both kept.
            SortedSet<string> dictionary = new SortedSet<string>();

            foreach (string s in collection)
            {
                dictionary.Add(s);
            }

            return dictionary.ToList<string>();
        }
    }
}
