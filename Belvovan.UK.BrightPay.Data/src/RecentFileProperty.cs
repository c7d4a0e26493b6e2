/*
 * Holds three settable strings, a name, a description and a column title, all supplied together by
 * the single constructor.
 */
namespace Belvovan.UK.BrightPay.Data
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
