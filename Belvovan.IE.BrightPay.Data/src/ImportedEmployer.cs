namespace Belvovan.IE.BrightPay.Data
{
	/// <summary>
	/// An employer written to a new data file by an importer: the file, the employer name and registration number.
	/// </summary>
	public class ImportedEmployer
	{
		public string FilePath { get; set; }
		public string Name { get; set; }
		public string EmployerRegistrationNumber { get; set; }

		public ImportedEmployer(string filePath, string name, string employerRegistrationNumber)
		{
			this.FilePath = filePath;
			this.Name = name;
			this.EmployerRegistrationNumber = employerRegistrationNumber;
		}
	}
}
