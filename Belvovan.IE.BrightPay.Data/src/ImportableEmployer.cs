namespace Belvovan.IE.BrightPay.Data
{
	/// <summary>
	/// An employer read from another product's files, which ImportableEmployersImporter writes to a new data file.
	/// </summary>
	public abstract class ImportableEmployer
	{
		public string Name { get; set; }

		public abstract Employer GetEmployer();
	}
}
