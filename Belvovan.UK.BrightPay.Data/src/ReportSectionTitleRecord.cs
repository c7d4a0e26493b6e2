/*
 * A section heading row with a title and an optional subtitle. The setters notify only when the
 * value really differs. The constructors write the fields directly, so creating a record raises no
 * notifications.
 */
namespace Belvovan.UK.BrightPay.Data
{
	public class ReportSectionTitleRecord : ReportRecord
	{
		private string _title;
		public string Title
		{
			get { return _title; }
			set
			{
				if (_title != value)
				{
					OnPropertyChanging("Title");
					_title = value;
					OnPropertyChanged("Title");
				}
			}
		}
		private string _subtitle;
		public string Subtitle
		{
			get { return _subtitle; }
			set
			{
				if (_subtitle != value)
				{
					OnPropertyChanging("Subtitle");
					_subtitle = value;
					OnPropertyChanged("Subtitle");
				}
			}
		}

		public ReportSectionTitleRecord(string title)
			: this(title, null)
		{
		}

		public ReportSectionTitleRecord(string title, string subtitle)
		{
			_title = title;
			_subtitle = subtitle;
		}
	}
}
