using System;

namespace Belvovan.UK.BrightPay.Data
{
	/// <summary>
	/// Raised for each data file an importer writes: its path, the employer's name and reference.
	/// </summary>
	public class BrightPayImportEventArgs : EventArgs
	{
		public string FilePath { get; private set; }

		public string Name { get; private set; }

		public string Reference { get; private set; }

		public BrightPayImportEventArgs(string filePath, string name, string reference)
		{
			this.FilePath = filePath;
			this.Name = name;
			this.Reference = reference;
		}
	}
}
