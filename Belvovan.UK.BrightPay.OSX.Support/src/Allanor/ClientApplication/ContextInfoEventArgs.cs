using System;

namespace Allanor.ClientApplication
{
	/// <summary>
	/// Event data passed to the native ContextInfo handler of EventHelper; the host reads the
	/// context from the sender.
	/// </summary>
	public class ContextInfoEventArgs : EventArgs
	{
	}
}
