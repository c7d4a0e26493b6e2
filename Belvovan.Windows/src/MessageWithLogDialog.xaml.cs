/*
 * Dialog exposing a Log string and the caption of its single button as dependency properties. The
 * caption defaults to "OK" through the property metadata, and the button always closes the dialog
 * with a true DialogResult.
 */
using System.Windows;

namespace Belvovan.Windows
{
	public partial class MessageWithLogDialog : Dialog
	{
		public static readonly DependencyProperty LogProperty = DependencyProperty.Register("Log", typeof(string), typeof(MessageWithLogDialog));
		public static readonly DependencyProperty ButtonLabelProperty = DependencyProperty.Register("ButtonLabel", typeof(string), typeof(MessageWithLogDialog), new PropertyMetadata("OK"));

		public string Log
		{
			get
			{
				return (string)GetValue(LogProperty);
			}

			set
			{
				SetValue(LogProperty, value);
			}
		}


		public string ButtonLabel
		{
			get
			{
				return (string)GetValue(ButtonLabelProperty);
			}

			set
			{
				SetValue(ButtonLabelProperty, value);
			}
		}

		public MessageWithLogDialog()
		{
			InitializeComponent();
		}

		#region Events

		private void Button_Click(object sender, RoutedEventArgs args)
		{
			// ShowDialog returns true only through this button; closing the window any other way
			// leaves DialogResult unset.
			DialogResult = true;
			Close();
		}

		#endregion
	}
}
