/*
 * A single-button dialog that adds a maximum content width, 500 by default, and a button label,
 * "OK" by default, to the base dialog. Clicking the button closes it with a true result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Belvovan.Windows
{
	/// <summary>
	/// A dialog with a given message.
	/// </summary>
	public partial class MessageDialog : Dialog, IComponentConnector
	{
		public new static readonly DependencyProperty MaxContentWidthProperty = DependencyProperty.Register(nameof(MaxContentWidth), typeof(double), typeof(MessageDialog), new PropertyMetadata((double)500));
		public static readonly DependencyProperty ButtonLabelProperty = DependencyProperty.Register(nameof(ButtonLabel), typeof(string), typeof(MessageDialog), new PropertyMetadata("OK"));

		public new double MaxContentWidth
		{
			get => (double)GetValue(MaxContentWidthProperty);
			set => SetValue(MaxContentWidthProperty, value);
		}

		public string ButtonLabel
		{
			get => (string)GetValue(ButtonLabelProperty);
			set => SetValue(ButtonLabelProperty, value);
		}

		public MessageDialog()
		{
			InitializeComponent();
		}

		// When the user clicks OK
		private void Button_Click(object sender, RoutedEventArgs args)
		{
			// Setting DialogResult only works on a window opened with ShowDialog, and it throws
			// otherwise.
			DialogResult = true;
			Close();
		}
	}
}
