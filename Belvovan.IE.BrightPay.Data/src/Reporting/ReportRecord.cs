using System.ComponentModel;

namespace Belvovan.IE.BrightPay.Data.Reporting
{
	/// <summary>
	/// Base for report rows. Subclasses raise PropertyChanging before and PropertyChanged after
	/// each assignment.
	/// </summary>
	public class ReportRecord : INotifyPropertyChanged, INotifyPropertyChanging
	{
		public event PropertyChangedEventHandler PropertyChanged;
		public event PropertyChangingEventHandler PropertyChanging;

		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		protected void OnPropertyChanging(string propertyName)
		{
			if (PropertyChanging != null) PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
		}
	}
}
