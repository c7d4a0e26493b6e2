/*
 * Pairs a PRSI class name with a number of weeks, both set by the constructor.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public class P35PrsiClass
	{
		public string Name { get; set; }
		public int NumberOfWeeks { get; set; }

		public P35PrsiClass(string name, int numberOfWeeks)
		{
			Name = name;
			NumberOfWeeks = numberOfWeeks;
		}
	}
}
