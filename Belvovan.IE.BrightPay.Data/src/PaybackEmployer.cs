/*
 * Holds an employer's guid string, name and numeric id, set by the constructor and writable
 * afterwards.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public class PaybackEmployer
	{
		public string Guid { get; set; }
		public string Name { get; set; }
		public long Id { get; set; }

		public PaybackEmployer(string guid, string name, long id)
		{
			Guid = guid;
			Id = id;
			Name = name;
		}
	}
}
