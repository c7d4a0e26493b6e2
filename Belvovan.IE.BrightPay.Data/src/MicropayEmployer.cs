namespace Belvovan.IE.BrightPay.Data
{
	/// <summary>
	/// An employer found in a Micropay data folder, by the name of its sub-folder.
	/// </summary>
	public class MicropayEmployer
	{
		public string Name { get; set; }

		public MicropayEmployer(string name)
		{
			this.Name = name;
		}
	}
}
