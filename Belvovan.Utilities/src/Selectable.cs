using System.ComponentModel;

namespace Belvovan.Utilities
{
	/// <summary>
	/// Wraps an item with a selection flag; changes are announced so a bound check box stays in step.
	/// </summary>
	public class Selectable<T> : ISelectable<T>, INotifyPropertyChanged
	{
		private T _item;
		private bool _isSelected;

		public event PropertyChangedEventHandler PropertyChanged;

		public T Item
		{
			get { return _item; }
			set
			{
				_item = value;
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Item)));
			}
		}

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				_isSelected = value;
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
			}
		}

		public Selectable(T item, bool isSelected)
		{
			_item = item;
			_isSelected = isSelected;
		}
	}
}
