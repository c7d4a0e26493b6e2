/*
 * Holds one bindable AECS log entry: the Aecs it belongs to, whether it is a request, a
 * description and a timestamp. Each setter ignores a value equal to the current one; otherwise it
 * stores the value and raises PropertyChanged with that property's name.
 */
using System;
using System.ComponentModel;

using Belvovan.IE.BrightPay.Data.Annotations;

namespace Belvovan.IE.BrightPay.UI.AutoEnrolment
{
	public class AecsLogsDialog_Message : INotifyPropertyChanged
	{
		#region Fields

		private Data.Aecs _aecs;
		private bool _isRequest;
		private string _description;
		private DateTime _dateTime;

		#endregion

		#region Properties

		public Data.Aecs Aecs
		{
			get { return _aecs; }
			set
			{
				// The static Equals accepts null on either side.
				if (Equals(value,
				           _aecs))
				{
					return;
				}
				_aecs = value;
				OnPropertyChanged();
			}
		}

		public bool IsRequest
		{
			get { return _isRequest; }
			set
			{
				if (value == _isRequest)
				{
					return;
				}
				_isRequest = value;
				OnPropertyChanged();
			}
		}

		public string Description
		{
			get { return _description; }
			set
			{
				if (value == _description)
				{
					return;
				}
				_description = value;
				OnPropertyChanged();
			}
		}

		public DateTime DateTime
		{
			get { return _dateTime; }
			set
			{
				// DateTime.Equals compares ticks only, so a value that differs just in Kind counts
				// as unchanged and raises no notification.
				if (value.Equals(_dateTime))
				{
					return;
				}
				_dateTime = value;
				OnPropertyChanged();
			}
		}

		#endregion

		#region Events

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// CallerMemberName fills in the calling setter's name. The null check skips raising when
		/// there are no subscribers.
		/// </summary>
		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			this.PropertyChanged?.Invoke(this,
			                                   new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
