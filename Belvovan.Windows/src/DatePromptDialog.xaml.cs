/*
 * Modal prompt for one date held in the nullable Value property. Cancel closes it with a false
 * DialogResult. OK closes it with true only after two checks: a null date must be allowed, and the
 * optional caller-supplied validator must accept the date.
 */
using System;
using System.Windows;

namespace Belvovan.Windows
{
	public partial class DatePromptDialog : Dialog
	{
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DateTime?),
			typeof(DatePromptDialog));

		public static readonly DependencyProperty OkButtonLabelProperty = DependencyProperty.Register(
			nameof(OkButtonLabel), typeof(string), typeof(DatePromptDialog));

		public static readonly DependencyProperty CancelButtonLabelProperty = DependencyProperty.Register(
			nameof(CancelButtonLabel), typeof(string), typeof(DatePromptDialog));

		public bool AllowNullValue { get; set; }
		public Func<DateTime, bool> ValidationFunction { get; set; }

		public DateTime? Value
		{
			get { return (DateTime?)GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}

		public string OkButtonLabel
		{
			get { return (string)GetValue(OkButtonLabelProperty); }
			set { SetValue(OkButtonLabelProperty, value); }
		}

		public string CancelButtonLabel
		{
			get { return (string)GetValue(CancelButtonLabelProperty); }
			set { SetValue(CancelButtonLabelProperty, value); }
		}

		public DatePromptDialog()
		{
			// Default button captions are set as local values, so callers can replace them after
			// construction.
			OkButtonLabel = "OK";
			CancelButtonLabel = "Cancel";

			InitializeComponent();
		}

		#region Events

		private void Window_Activated(object sender, EventArgs args)
		{
			// Gives the date picker keyboard focus each time the window becomes active.
			_datePicker.Focus();
		}

		private void OK_Click(object sender, RoutedEventArgs args)
		{
			// A missing date is refused with a message only when AllowNullValue is false, and the
			// dialog stays open.
			if (!AllowNullValue)
			{
				if (!Value.HasValue)
				{
					new MessageDialog { Title = "Date", Message = "Please enter or select a date.", Owner = this }.ShowDialog();
					return;
				}
			}

			// The validator runs only for a non-null date; if it returns false, the dialog stays
			// open without any message from here, so any feedback is up to the validator.
			if (Value.HasValue && ValidationFunction != null)
			{
				if (!ValidationFunction(Value.Value))
				{
					return;
				}
			}

			DialogResult = true;
			Close();
		}


		private void Cancel_Click(object sender, RoutedEventArgs args)
		{
			DialogResult = false;
			Close();
		}

		#endregion
	}
}
