using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Belvovan.Utilities;
using Belvovan.Windows.Navigation;

namespace Belvovan.Windows
{
    /// <summary>
    /// Tree searches and small helpers for WPF elements. "Descendants" walk the logical tree,
    /// "VisualDescendants" the visual tree; ancestors are found through the visual parent, or the
    /// logical parent where there is no visual one.
    /// </summary>
    public static class Extensions
    {
        public static T FindAncestor<T>(this DependencyObject dependencyObject, Func<T, bool> predicate = null) where T : class
        {
            for (DependencyObject parent = GetParent(dependencyObject); parent != null; parent = GetParent(parent))
                if (parent is T ancestor && (predicate == null || predicate(ancestor)))
                    return ancestor;
            return null;
        }

        public static T FindVisualAncestor<T>(this DependencyObject dependencyObject, Func<T, bool> predicate = null) where T : class
        {
            for (DependencyObject parent = GetVisualParent(dependencyObject); parent != null; parent = GetVisualParent(parent))
                if (parent is T ancestor && (predicate == null || predicate(ancestor)))
                    return ancestor;
            return null;
        }

        /// <summary>
        /// The element's own window, or the first of its owners that is a T.
        /// </summary>
        public static T FindWindow<T>(this DependencyObject dependencyObject) where T : Window
        {
            Window window = dependencyObject as Window ?? Window.GetWindow(dependencyObject);
            while (window != null && !(window is T))
                window = window.Owner;
            return (T)window;
        }

        /// <summary>
        /// The navigator of the nearest ancestor (or window, or owner window) that is an
        /// <see cref="INavigator"/>; null when there is none.
        /// </summary>
        public static Navigator FindNavigator(this DependencyObject dependencyObject)
        {
            INavigator navigator = dependencyObject as INavigator ?? dependencyObject.FindAncestor<INavigator>();
            for (Window window = Window.GetWindow(dependencyObject); navigator == null && window != null; window = window.Owner)
                navigator = window as INavigator;
            return navigator?.Navigator;
        }

        /// <summary>
        /// The navigator of the nearest visual ancestor that is an <see cref="INavigator"/>; null when there is none.
        /// </summary>
        public static Navigator FindVisualNavigator(this DependencyObject dependencyObject)
        {
            return (dependencyObject as INavigator ?? dependencyObject.FindVisualAncestor<INavigator>())?.Navigator;
        }

        /// <summary>
        /// The first T that follows the element among its logical parent's children.
        /// </summary>
        public static T GetNextSibling<T>(this DependencyObject dependencyObject) where T : class
        {
            DependencyObject parent = LogicalTreeHelper.GetParent(dependencyObject);
            return parent == null ? null : LogicalTreeHelper.GetChildren(parent).Cast<object>().SkipWhile(e => e != dependencyObject).Skip(1).OfType<T>().FirstOrDefault();
        }

        public static IEnumerable<T> FindChildren<T>(this DependencyObject dependencyObject) where T : class
        {
            return LogicalTreeHelper.GetChildren(dependencyObject).OfType<T>().ToList();
        }

        public static T FindDescendant<T>(this DependencyObject dependencyObject, Func<T, bool> predicate = null) where T : class
        {
            return dependencyObject.FindDescendants(predicate).FirstOrDefault();
        }

        /// <summary>
        /// With isDeep false the search does not go on below an element that matched.
        /// </summary>
        public static IEnumerable<T> FindDescendants<T>(this DependencyObject dependencyObject, Func<T, bool> predicate = null, bool isDeep = true) where T : class
        {
            var found = new List<T>();
            AddDescendants(dependencyObject, predicate, isDeep, false, found);
            return found;
        }

        public static IEnumerable<T> FindThisOrDescendants<T>(this DependencyObject dependencyObject, bool isDeep) where T : class
        {
            return dependencyObject.FindThisOrDescendants<T>(null, isDeep);
        }

        public static IEnumerable<T> FindThisOrDescendants<T>(this DependencyObject dependencyObject, Func<T, bool> predicate, bool isDeep = true) where T : class
        {
            var found = new List<T>();
            if (dependencyObject is T self && (predicate == null || predicate(self)))
            {
                found.Add(self);
                if (!isDeep) return found;
            }
            AddDescendants(dependencyObject, predicate, isDeep, false, found);
            return found;
        }

        public static T FindVisualDescendant<T>(this DependencyObject dependencyObject, Func<T, bool> predicate = null) where T : class
        {
            return dependencyObject.FindVisualDescendants(predicate).FirstOrDefault();
        }

        public static IEnumerable<T> FindVisualDescendants<T>(this DependencyObject dependencyObject, Func<T, bool> predicate = null, bool isDeep = true) where T : class
        {
            var found = new List<T>();
            AddDescendants(dependencyObject, predicate, isDeep, true, found);
            return found;
        }

        public static IEnumerable<T> FindThisOrVisualDescendants<T>(this DependencyObject dependencyObject, bool isDeep) where T : class
        {
            var found = new List<T>();
            if (dependencyObject is T self)
            {
                found.Add(self);
                if (!isDeep) return found;
            }
            AddDescendants<T>(dependencyObject, null, isDeep, true, found);
            return found;
        }

        /// <summary>
        /// Pushes to their sources the bindings that would only update when focus leaves (such as
        /// TextBox.Text), so a value still being typed is not lost.
        /// </summary>
        public static void UpdateLostFocusBindingSources(this DependencyObject dependencyObject)
        {
            foreach (DependencyObject element in dependencyObject.FindThisOrVisualDescendants<DependencyObject>(true).Union(dependencyObject.FindThisOrDescendants<DependencyObject>(true)))
            {
                LocalValueEnumerator enumerator = element.GetLocalValueEnumerator();
                while (enumerator.MoveNext())
                {
                    BindingExpression expression = BindingOperations.GetBindingExpression(element, enumerator.Current.Property);
                    if (expression == null || expression.ParentBinding.Mode == BindingMode.OneWay || expression.ParentBinding.Mode == BindingMode.OneTime)
                        continue;
                    UpdateSourceTrigger trigger = expression.ParentBinding.UpdateSourceTrigger;
                    if (trigger == UpdateSourceTrigger.Default)
                        trigger = (enumerator.Current.Property.GetMetadata(element) as FrameworkPropertyMetadata)?.DefaultUpdateSourceTrigger ?? UpdateSourceTrigger.PropertyChanged;
                    if (trigger == UpdateSourceTrigger.LostFocus)
                        expression.UpdateSource();
                }
            }
        }

        /// <summary>
        /// Validates the dialog's print ticket against its print queue, so a ticket the driver
        /// rejects is replaced by one it accepts.
        /// </summary>
        public static void FixPrintTicket(this PrintDialog printDialog)
        {
            try
            {
                PrintQueue printQueue = printDialog.PrintQueue;
                if (printQueue == null)
                    return;
                printDialog.PrintTicket = printQueue.MergeAndValidatePrintTicket(printQueue.DefaultPrintTicket, printDialog.PrintTicket).ValidatedPrintTicket;
            }
            catch (PrintSystemException)
            {
            }
        }

        /// <summary>
        /// Turns on the browser's silent mode, so script errors on a page raise no prompts.
        /// </summary>
        public static void SuppressScriptErrorPrompts(this WebBrowser webBrowser)
        {
            object axIWebBrowser2 = typeof(WebBrowser).GetProperty("AxIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(webBrowser, null);
            axIWebBrowser2?.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null, axIWebBrowser2, new object[] { true });
        }

        /// <summary>
        /// With no dpi and unit the value is taken as inches at 96 dpi, e.g. 8.5 gives 816.
        /// </summary>
        public static double ConvertToPixels(this double value, double dpi = 96, MeasurementUnit unit = MeasurementUnit.Inch)
        {
            return MeasurementUnitUtilities.ConvertToPixels(value, dpi, unit);
        }

        /// <summary>
        /// Puts the element above its siblings in its panel (a higher Panel.ZIndex than theirs).
        /// </summary>
        public static void BringToFront(this FrameworkElement element)
        {
            if (element.Parent is Panel panel)
            {
                Panel.SetZIndex(element, panel.Children.OfType<UIElement>().Where(e => e != element).Select(Panel.GetZIndex).DefaultIfEmpty(0).Max() + 1);
            }
        }

        private static DependencyObject GetParent(DependencyObject dependencyObject)
        {
            return GetVisualParent(dependencyObject) ?? LogicalTreeHelper.GetParent(dependencyObject);
        }

        private static DependencyObject GetVisualParent(DependencyObject dependencyObject)
        {
            return dependencyObject is Visual || dependencyObject is Visual3D ? VisualTreeHelper.GetParent(dependencyObject) : null;
        }

        private static void AddDescendants<T>(DependencyObject dependencyObject, Func<T, bool> predicate, bool isDeep, bool isVisual, List<T> found) where T : class
        {
            IEnumerable<DependencyObject> children = isVisual
                ? (dependencyObject is Visual || dependencyObject is Visual3D ? Enumerable.Range(0, VisualTreeHelper.GetChildrenCount(dependencyObject)).Select(i => VisualTreeHelper.GetChild(dependencyObject, i)) : Enumerable.Empty<DependencyObject>())
                : LogicalTreeHelper.GetChildren(dependencyObject).OfType<DependencyObject>();
            foreach (DependencyObject child in children.ToList())
            {
                if (child is T match && (predicate == null || predicate(match)))
                {
                    found.Add(match);
                    if (!isDeep) continue;
                }
                AddDescendants(child, predicate, isDeep, isVisual, found);
            }
        }
    }
}
