/*
 * A three-button dialog whose choice is reported through YesNoCancelResult rather than
 * ShowDialog's return value. Every button sets DialogResult to true, so callers must read
 * YesNoCancelResult to tell Yes, No and Cancel apart. The labels, the default result and the
 * Cancel button's visibility are dependency properties for the dialog's markup to bind to.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Belvovan.Windows
{
	/// <summary>
	/// A dialog with a given message.
	/// </summary>
	public partial class YesNoCancelDialog : Dialog, IComponentConnector
	{
		public static readonly DependencyProperty YesButtonLabelProperty = DependencyProperty.Register(nameof(YesButtonLabel), typeof(string), typeof(YesNoCancelDialog), null);
		public static readonly DependencyProperty NoButtonLabelProperty = DependencyProperty.Register(nameof(NoButtonLabel), typeof(string), typeof(YesNoCancelDialog), null);
		public static readonly DependencyProperty CancelButtonLabelProperty = DependencyProperty.Register(nameof(CancelButtonLabel), typeof(string), typeof(YesNoCancelDialog), null);
		/// <summary>
		/// No metadata is given, so the registered default is the enum's zero value; the
		/// constructor sets Yes.
		/// </summary>
		public static readonly DependencyProperty DefaultResultProperty = DependencyProperty.Register(nameof(DefaultResult), typeof(YesNoCancelResult), typeof(YesNoCancelDialog), null);
		public static readonly DependencyProperty IsCancelButtonHiddenProperty = DependencyProperty.Register(nameof(IsCancelButtonHidden), typeof(bool), typeof(YesNoCancelDialog), new PropertyMetadata(false));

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

		public string CancelButtonLabel
		{
			get => (string)GetValue(CancelButtonLabelProperty);
			set => SetValue(CancelButtonLabelProperty, value);
		}

		public YesNoCancelResult DefaultResult
		{
			get => (YesNoCancelResult)GetValue(DefaultResultProperty);
			set => SetValue(DefaultResultProperty, value);
		}

		public bool IsCancelButtonHidden
		{
			get => (bool)GetValue(IsCancelButtonHiddenProperty);
			set => SetValue(IsCancelButtonHiddenProperty, value);
		}

		/// <summary>
		/// This is a plain CLR property, not a dependency property. It starts as Cancel, so a
		/// window closed without any button reports Cancel.
		/// </summary>
		public YesNoCancelResult YesNoCancelResult { get; set; }

		public YesNoCancelDialog()
		{
			// These are set in the constructor, so an object initializer at the call site runs
			// afterwards and overrides them.
			YesButtonLabel = "Yes";
			NoButtonLabel = "No";
			CancelButtonLabel = "Cancel";
			DefaultResult = YesNoCancelResult.Yes;
			YesNoCancelResult = YesNoCancelResult.Cancel;
			InitializeComponent();
		}

		private void Yes_Click(object sender, RoutedEventArgs args)
		{
			YesNoCancelResult = YesNoCancelResult.Yes;
			DialogResult = true;
			Close();
		}

		private void No_Click(object sender, RoutedEventArgs args)
		{
			YesNoCancelResult = YesNoCancelResult.No;
			DialogResult = true;
			Close();
		}

		private void Cancel_Click(object sender, RoutedEventArgs args)
		{
			// Cancel still sets DialogResult to true, so ShowDialog returns true here as well.
			YesNoCancelResult = YesNoCancelResult.Cancel;
			DialogResult = true;
			Close();
		}
	}
}
