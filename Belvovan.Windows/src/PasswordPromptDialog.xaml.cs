using System.Windows;
using System.Windows.Controls;

namespace Belvovan.Windows
{
	public partial class PasswordPromptDialog : Dialog
	{
		// Properties

		public static readonly DependencyProperty ValuePrefixProperty = DependencyProperty.Register
		(
			"ValuePrefix",
			typeof(string),
			typeof(PasswordPromptDialog),
			null
		);
		public string ValuePrefix
		{
			get { return (string)this.GetValue(ValuePrefixProperty); }

			set { this.SetValue(ValuePrefixProperty, value); }
		}

		public static readonly DependencyProperty ValueSuffixProperty = DependencyProperty.Register
		(
			"ValueSuffix",
			typeof(string),
			typeof(PasswordPromptDialog),
			null
		);
		public string ValueSuffix
		{
			get { return (string)this.GetValue(ValueSuffixProperty); }

			set { this.SetValue(ValueSuffixProperty, value); }
		}

		public bool AllowEmptyResponse { get; set; }

		public string ResponsePassword
		{
			get { return this.ResponsePasswordBox.Password; }
		}

		// Constructors

		public PasswordPromptDialog()
		{
			this.InitializeComponent();
		}

		// Window Events

		private void Window_Activated(object sender, System.EventArgs args)
		{
			this.ResponsePasswordBox.Focus();
		}

		// Control Events

		private void OK_Click(object sender, System.Windows.RoutedEventArgs args)
		{
			if (!this.AllowEmptyResponse && string.IsNullOrEmpty(this.ResponsePassword))
			{
				var messageDialog = new MessageDialog { Title = "Message", Message = "Please enter a password.", Owner = this };

				messageDialog.ShowDialog();

				return;
			}

			this.DialogResult = true;
			this.Close();
		}

		private void Cancel_Click(object sender, System.Windows.RoutedEventArgs args)
		{
			this.DialogResult = false;
			this.Close();
		}
	}
}
