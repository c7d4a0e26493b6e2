using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Belvovan.Windows
{
    /// <summary>
    /// Searches among an element's own (logical) children, filtered by a predicate.
    /// </summary>
    public static class ChildExtensions
    {
        public static T FindChild<T>(this DependencyObject dependencyObject, Func<T, bool> predicate = null) where T : class
        {
            return LogicalTreeHelper.GetChildren(dependencyObject).OfType<T>().FirstOrDefault(e => predicate == null || predicate(e));
        }

        public static IEnumerable<T> FindChildren<T>(this DependencyObject dependencyObject, Func<T, bool> predicate) where T : class
        {
            return LogicalTreeHelper.GetChildren(dependencyObject).OfType<T>().Where(predicate).ToList();
        }
    }
}
