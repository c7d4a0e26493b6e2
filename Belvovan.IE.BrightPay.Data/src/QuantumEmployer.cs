/*
 * Holds an employer's data path, name and frequency as text, all set by the constructor and
 * changeable later.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public class QuantumEmployer
	{
		public string DataPath { get; set; }
		public string Name { get; set; }
		public string Frequency { get; set; }

		public QuantumEmployer(string dataPath, string name, string frequency)
		{
			this.DataPath = dataPath;
			this.Name = name;
			this.Frequency = frequency;
		}
	}
}
