using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Threading;

namespace Belvovan.Windows
{
	/// <summary>
	/// Represents a temporary override of the cursor.
	/// </summary>
	public class OverrideCursor : System.IDisposable
	{
		/// <summary>
		/// The stack is static and shared by all instances, so nested overrides restore in LIFO
		/// order only if they are disposed in reverse creation order.
		/// </summary>
		private static readonly Stack<Cursor> Stack = new Stack<Cursor>();
		private readonly Dispatcher _dispatcher;

		/// <summary>
		/// Initializes a new instance of the <see cref="OverrideCursor"/> class.
		/// </summary>
		/// <param name="dispatcher">The optional window dispatcher to override the cursor on.</param>
		public OverrideCursor(Dispatcher dispatcher = null) : this(Cursors.Wait, dispatcher) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="OverrideCursor"/> class
		/// with a specific cursor.
		/// </summary>
		/// <param name="cursor">The cursor to override.</param>
		/// <param name="dispatcher">The optional window dispatcher to override the cursor on.</param>
		public OverrideCursor(Cursor cursor, Dispatcher dispatcher = null)
		{
			Stack.Push(cursor);
			_dispatcher = dispatcher;
			// Mouse.OverrideCursor has to be set on the UI thread, so the dispatcher is used when
			// one is passed in.
			if (_dispatcher != null) {
				_dispatcher.Invoke(() => { if (Mouse.OverrideCursor != cursor) Mouse.OverrideCursor = cursor; });
			}
			else if (Mouse.OverrideCursor != cursor) Mouse.OverrideCursor = cursor;
		}

		/// <summary>
		/// Disposes this <see cref="OverrideCursor"/> object, restoring the cursor.
		/// </summary>
		public void Dispose()
		{
			Stack.Pop();
			if (_dispatcher != null) {
				// After popping, the next outer cursor is restored, or null once the stack is
				// empty, which clears the override.
				_dispatcher.Invoke(() => { var cursor = Stack.Count > 0 ? Stack.Peek() : null; if (cursor != Mouse.OverrideCursor) Mouse.OverrideCursor = cursor; });
			}
			else
			{
				var cursor = Stack.Count > 0 ? Stack.Peek() : null;
				if (cursor != Mouse.OverrideCursor) Mouse.OverrideCursor = cursor;
			}
		}
	}
}
