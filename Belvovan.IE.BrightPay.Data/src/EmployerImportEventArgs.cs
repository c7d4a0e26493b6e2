using System;

namespace Belvovan.IE.BrightPay.Data
{
	/// <summary>
	/// Raised when an employer has been written to a new data file.
	/// </summary>
	public class EmployerImportEventArgs : EventArgs
	{
		public string FilePath { get; private set; }
		public string Name { get; private set; }
		public string EmployerRegistrationNumber { get; private set; }

		public EmployerImportEventArgs(string filePath, string name, string employerRegistrationNumber)
		{
			this.FilePath = filePath;
			this.Name = name;
			this.EmployerRegistrationNumber = employerRegistrationNumber;
		}
	}
}
