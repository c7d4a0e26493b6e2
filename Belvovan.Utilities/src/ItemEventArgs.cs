using System;

namespace Belvovan.Utilities
{
	/// <summary>
	/// Event data carrying one item of type T.
	/// </summary>
	public class ItemEventArgs<T> : EventArgs
	{
		public T Item { get; private set; }

		public ItemEventArgs(T item)
		{
			Item = item;
		}
	}
}
