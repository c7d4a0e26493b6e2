/*
 * Provides the WPF window base for the message-style dialogs. It supplies dependency properties
 * for an icon, the icon's size, a message and extra information, and binds a command that opens a
 * URL. Message and AdditionalInformation accept either plain text, which is stored in the
 * dependency property, or markup starting with '<'. Markup is parsed with XamlReader after the
 * presentation namespace is added to its first tag, and the result is placed into a named
 * ContentControl that a derived dialog's XAML provides.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Belvovan.Utilities;

namespace Belvovan.Windows
{
	/// <summary>
	/// The base class for dialog class members.
	/// </summary>
	public abstract class Dialog : Window
	{
		private const string NsAttributeString = " xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"";

		public static readonly DependencyProperty IconImageSourceProperty = DependencyProperty.Register(nameof(IconImageSource), typeof(ImageSource), typeof(Dialog));
		/// <summary>
		/// The icon is 48 by 48 device-independent units unless a caller or style sets another
		/// size.
		/// </summary>
		public static readonly DependencyProperty IconImageWidthProperty = DependencyProperty.Register(nameof(IconImageWidth), typeof(double), typeof(Dialog), new PropertyMetadata((double)48));
		public static readonly DependencyProperty IconImageHeightProperty = DependencyProperty.Register(nameof(IconImageHeight), typeof(double), typeof(Dialog), new PropertyMetadata((double)48));
		public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(nameof(Message), typeof(string), typeof(Dialog), null);
		public static readonly DependencyProperty AdditionalInformationProperty = DependencyProperty.Register(nameof(AdditionalInformation), typeof(string), typeof(Dialog), null);

		public ImageSource IconImageSource
		{
			get => (ImageSource)GetValue(IconImageSourceProperty);
			set => SetValue(IconImageSourceProperty, value);
		}

		public double IconImageWidth
		{
			get => (double)GetValue(IconImageWidthProperty);
			set => SetValue(IconImageWidthProperty, value);
		}

		public double IconImageHeight
		{
			get => (double)GetValue(IconImageHeightProperty);
			set => SetValue(IconImageHeightProperty, value);
		}

		public string Message
		{
			get => (string)GetValue(MessageProperty);
			set
			{
				// Leading whitespace is ignored when detecting markup, so " <TextBlock/>" is still
				// parsed. In this branch MessageProperty keeps its previous value, and only the
				// content control receives the parsed element.
				if (value != null && value.Trim().StartsWith("<"))
				{
					try { SetMessageContent(Parse(value)); }
					catch (Exception exception)
					{
						// A parse failure clears the content control and writes the exception to
						// the console instead of throwing from the setter.
						SetMessageContent(null);
						Console.WriteLine(exception.Log());
					}
				}
				else
				{
					// Plain text clears any element left by an earlier markup value before the
					// text is stored.
					SetMessageContent(null);
					SetValue(MessageProperty, value);
				}
			}
		}

		public string AdditionalInformation
		{
			get => (string)GetValue(AdditionalInformationProperty);
			set
			{
				if (value != null && value.Trim().StartsWith("<"))
				{
					try { SetAdditionalInformationContent(Parse(value)); }
					catch (Exception exception)
					{
						SetAdditionalInformationContent(null);
						Console.WriteLine(exception.Log());
					}
				}
				else
				{
					SetAdditionalInformationContent(null);
					SetValue(AdditionalInformationProperty, value);
				}
			}
		}

		public Dialog()
		{
			// Any element inside the dialog that raises this command with a string parameter has
			// that string started as a process.
			CommandBindings.Add(new CommandBinding(Commands.NavigateUrl, NavigateUrl_Executed));
		}

		private void NavigateUrl_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// A non-string or empty parameter is ignored, and a failure to start the process is
			// swallowed.
			if (!(args.Parameter is string url) || String.IsNullOrEmpty(url))
				return;

			try { Process.Start(new ProcessStartInfo { FileName = url, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory }); }
			catch { }
		}

		private static object Parse(string s)
		{
			int firstMarkerIndex, nsAttributeIndex;
			// The WPF presentation namespace is inserted just before the first '>' (or before its
			// '/' in a self-closing tag) if it is not
			// already in the first tag, so bare markup like "<TextBlock>" can parse. It requires
			// '>' at index 2 or later.
			if ((firstMarkerIndex = s.IndexOf('>')) > 1 && ((nsAttributeIndex = s.IndexOf(NsAttributeString, StringComparison.Ordinal)) == -1 || nsAttributeIndex > firstMarkerIndex))
				s = s.Insert(s[firstMarkerIndex - 1] == '/' ? firstMarkerIndex - 1 : firstMarkerIndex, NsAttributeString);
			// For "<TextBlock/>", the '>' is at index 11 and index 10 holds '/', so the attribute
			// is inserted at 10, just before the slash.
			return XamlReader.Parse(s);
		}

		protected virtual void SetMessageContent(object element)
		{
			// FindName only finds elements named in the derived dialog's markup, so this does
			// nothing before InitializeComponent or when the element is missing or is not a
			// ContentControl.
			if (FindName("_messageContentControl") is ContentControl contentControl)
				contentControl.Content = element;
		}
		protected virtual void SetAdditionalInformationContent(object element)
		{
			if (FindName("_additionalInformationContentControl") is ContentControl contentControl)
				contentControl.Content = element;
		}
	}
}
