/*
 * A two-button dialog whose ShowDialog result is true for Yes and false for No. It has a maximum
 * content width of 500 and labels that default to "Yes" and "No". IsYesDefault, false by default,
 * is exposed for the dialog's markup to use.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Belvovan.Windows
{
	/// <summary>
	/// A dialog with a given message.
	/// </summary>
	public partial class YesNoDialog : Dialog, IComponentConnector
	{
		public new static readonly DependencyProperty MaxContentWidthProperty = DependencyProperty.Register(nameof(MaxContentWidth), typeof(double), typeof(YesNoDialog), new PropertyMetadata((double)500));
		public static readonly DependencyProperty YesButtonLabelProperty = DependencyProperty.Register(nameof(YesButtonLabel), typeof(string), typeof(YesNoDialog), new PropertyMetadata("Yes"));
		public static readonly DependencyProperty NoButtonLabelProperty = DependencyProperty.Register(nameof(NoButtonLabel), typeof(string), typeof(YesNoDialog), new PropertyMetadata("No"));
		/// <summary>
		/// It defaults to false.
		/// </summary>
		public static readonly DependencyProperty IsYesDefaultProperty = DependencyProperty.Register(nameof(IsYesDefault), typeof(bool), typeof(YesNoDialog), new PropertyMetadata(false));

		public new double MaxContentWidth
		{
			get => (double)GetValue(MaxContentWidthProperty);
			set => SetValue(MaxContentWidthProperty, value);
		}

		public string YesButtonLabel
		{
			get => (string)GetValue(YesButtonLabelProperty);
			set => SetValue(YesButtonLabelProperty, value);
		}

		public string NoButtonLabel
		{
			get => (string)GetValue(NoButtonLabelProperty);
			set => SetValue(NoButtonLabelProperty, value);
		}

		public bool IsYesDefault
		{
			get => (bool)GetValue(IsYesDefaultProperty);
			set => SetValue(IsYesDefaultProperty, value);
		}

		public YesNoDialog()
		{
			InitializeComponent();
		}

		private void Yes_Click(object sender, RoutedEventArgs args)
		{
			DialogResult = true;
			Close();
		}

		private void No_Click(object sender, RoutedEventArgs args)
		{
			// Setting DialogResult to false also closes the window. Close is then called on a
			// window that is already closing.
			DialogResult = false;
			Close();
		}
	}
}
