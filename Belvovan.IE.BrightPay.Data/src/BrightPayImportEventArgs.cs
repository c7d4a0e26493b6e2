/*
 * Carries the file path, name and reference of a BrightPay import to event handlers, all set once
 * by the constructor and read-only to other code.
 */
using System;

namespace Belvovan.IE.BrightPay.Data
{
	public class BrightPayImportEventArgs : EventArgs
	{
		#region Properties.

		public string FilePath { get; private set; }

		public string Name { get; private set; }

		public string Reference { get; private set; }

		#endregion

		#region Constructors.

		public BrightPayImportEventArgs(string filePath, string name, string reference)
		{
			this.FilePath = filePath;
			this.Name = name;
			this.Reference = reference;
		}

		#endregion
	}
}
