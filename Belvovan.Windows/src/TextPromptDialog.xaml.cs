using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace Belvovan.Windows
{
	public partial class TextPromptDialog : Dialog
	{
		// Properties

		public bool AllowEmptyValue { get; set; } = false;
		public String EmptyValueErrorMessage { get; set; } = null;

		public String ValidationPattern { get; set; } = null;
		public String ValidationErrorMessage { get; set; } = null;

		public static readonly DependencyProperty ValuePrefixProperty = DependencyProperty.Register
		(
			"ValuePrefix",
			typeof(string),
			typeof(TextPromptDialog),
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
			typeof(TextPromptDialog),
			null
		);
		public string ValueSuffix
		{
			get { return (string)this.GetValue(ValueSuffixProperty); }
			set { this.SetValue(ValueSuffixProperty, value); }
		}

		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register
		(
			"Value",
			typeof(string),
			typeof(TextPromptDialog),
			null
		);
		public string Value
		{
			get { return (string)this.GetValue(ValueProperty); }
			set { this.SetValue(ValueProperty, value); }
		}

		public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register
		(
			"MaxLength",
			typeof(int),
			typeof(TextPromptDialog)
		);
		public int MaxLength
		{
			get { return (int)this.GetValue(MaxLengthProperty); }
			set { this.SetValue(MaxLengthProperty, value); }
		}

		public static readonly DependencyProperty OkButtonLabelProperty = DependencyProperty.Register
		(
			"OkButtonLabel",
			typeof(string),
			typeof(TextPromptDialog),
			null
		);
		public string OkButtonLabel
		{
			get { return (string)this.GetValue(OkButtonLabelProperty); }
			set { this.SetValue(OkButtonLabelProperty, value); }
		}

		public static readonly DependencyProperty CancelButtonLabelProperty = DependencyProperty.Register
		(
			"CancelButtonLabel",
			typeof(string),
			typeof(TextPromptDialog),
			null
		);
		public string CancelButtonLabel
		{
			get { return (string)this.GetValue(CancelButtonLabelProperty); }
			set { this.SetValue(CancelButtonLabelProperty, value); }
		}

		// Constructors

		public TextPromptDialog()
		{
			this.OkButtonLabel = "OK";
			this.CancelButtonLabel = "Cancel";

			this.InitializeComponent();
		}

		// Window Events

		private void Window_Activated(object sender, System.EventArgs args)
		{
			this._textBox.Focus();
			this._textBox.SelectAll();
		}

		// Control Events

		private void OK_Click(object sender, System.Windows.RoutedEventArgs args)
		{
			if (!this.AllowEmptyValue && string.IsNullOrEmpty(this.Value))
			{
				var messageDialog = new MessageDialog { Title = this.Title, Message = this.EmptyValueErrorMessage ?? this.ValidationErrorMessage ?? "Please enter a value.", Owner = this };

				messageDialog.ShowDialog();

				return;
			}

            if(!string.IsNullOrEmpty(this.ValidationPattern) && !new Regex(this.ValidationPattern).IsMatch(this.Value ?? string.Empty))
            {
                var messageDialog = new MessageDialog { Title = this.Title, Message = this.ValidationErrorMessage ?? "Please enter a valid value.", Owner = this };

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
