/*
 * Carries a name, a description and a column title. All three are set by the constructor and stay
 * publicly settable.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public class RecentFileProperty
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public string ColumnTitle { get; set; }

		public RecentFileProperty(string name, string description, string columnTitle)
		{
			Name = name;
			Description = description;
			ColumnTitle = columnTitle;
		}
	}
}
