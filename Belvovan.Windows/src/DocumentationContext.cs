using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Belvovan.Windows
{
	/// <summary>
	/// Provides a set of static methods for associating a documentation context with UI elements.
	/// </summary>
	public static class DocumentationContext
	{
		/// <summary>
		/// Identifies the <see cref="Path"/> property.
		/// </summary>
		public static readonly DependencyProperty PathProperty = DependencyProperty.RegisterAttached
		(
			/* name:         */"Path",
			/* propertyType: */typeof(string),
			/* ownerType:    */typeof(DocumentationContext)
		);

		/// <summary>
		/// Gets the value of the <see cref="Path"/> property on a specified object.
		/// </summary>
		/// <param name="d">The object to get the property value from.</param>
		/// <returns>The documentation context path for the specified object.</returns>
		public static string GetPath(FrameworkElement d) => (string)d.GetValue(PathProperty);

		/// <summary>
		/// Sets the value of the <see cref="Path"/> property on a specified object.
		/// </summary>
		/// <param name="d">The object to set the property value on.</param>
		/// <param name="value">The documentation context path for the specified object.</param>
		public static void SetPath(FrameworkElement d, string value) => d.SetValue(PathProperty, value);

		static DocumentationContext()
		{
			// A class binding on FrameworkElement makes Help (F1) work on any element in any
			// window without per-window bindings; it is registered the first time this type is
			// used.
			CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(ApplicationCommands.Help, Executed));
		}

		private static void Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// Find the UI element where the event originated and find an associated context path
			string documentationContextPath = null;
			if (args.OriginalSource is FrameworkElement originalSource)
			{
				documentationContextPath = FindPath(originalSource);

				// If no context path was found, search for the first visible element in the application that has one
				if (documentationContextPath == null)
				{
					// As a fallback, the last visible element with a path in the window is taken,
					// so the most deeply nested match wins; elements in unselected tabs are
					// skipped.
					if (((originalSource as Window) ?? Window.GetWindow(originalSource)) is Window window)
					{
						var element = window
							.FindThisOrDescendants<FrameworkElement>(e => IsContentVisible(e) && GetPath(e) != null, true)
							.LastOrDefault();
						if (element != null)
							documentationContextPath = GetPath(element);
					}
				}
			}

			// If no context path was found, use the default context path
			if (String.IsNullOrEmpty(documentationContextPath))
				documentationContextPath = ConfigurationManager.AppSettings["Documentation.DefaultPath"];

			// With a debugger attached, the ".Debugger" URL setting is read instead. The context
			// path is appended with a trailing slash, and a failed launch is ignored.
			var url = $"{ConfigurationManager.AppSettings["Documentation.Url" + (Debugger.IsAttached ? ".Debugger" : String.Empty)]}{documentationContextPath}/";
			try { Process.Start(new ProcessStartInfo { FileName = url, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory }); }
			catch { }
		}

		private static string FindPath(FrameworkElement sender)
		{
			if (sender == null)
				return null;

			// Inside a control template, the path is looked up on the templated control, because
			// that control carries the attached property, not its template parts.
			if (sender.TemplatedParent is FrameworkElement)
				sender = sender.TemplatedParent as FrameworkElement;

			string path = GetPath(sender);
			// The search recurses up the ancestors and returns null once no ancestor is left.
			return (path != null) ? path : FindPath(sender.FindAncestor<FrameworkElement>());
		}

		private static bool IsContentVisible(FrameworkElement element)
		{
			if (element == null || !element.IsVisible)
				return false;
			else if (element is TabItem)
				return (element as TabItem).IsSelected;
			else return true;
		}
	}
}
