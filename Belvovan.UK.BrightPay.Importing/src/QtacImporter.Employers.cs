using System.Collections.Generic;
using System.Linq;

namespace Belvovan.UK.BrightPay.Importing
{
    /// <summary>
    /// The employer choice a dialog makes before the import: the companies of the database are listed first, and the
    /// import then runs for those chosen.
    /// </summary>
    public partial class QtacImporter
    {
        public List<QtacEmployer> ImportableEmployers { get; } = new List<QtacEmployer>();

        public QtacImporter()
        {
        }

        public QtacImporter(string filePath, string importToPath, bool importYearToDateTotals)
        {
            GetInputFilePaths = request => new[] { filePath };
            GetOutputDirectoryPath = () => importToPath;
            IsImportYearToDateAmounts = () => importYearToDateTotals;
        }

        /// <summary>
        /// Import reads the companies and hands them to GetSelectedOptions; no choice returned ends it there, as a
        /// cancel it does not report.
        /// </summary>
        public void GetEmployers()
        {
            ImportableEmployers.Clear();
            GetSelectedOptions = options =>
            {
                ImportableEmployers.AddRange(options.Select(e => new QtacEmployer((int)e.Key, e.Value)));
                return null;
            };
            var onCancelled = OnCancelled;
            OnCancelled = () => { };
            Import();
            OnCancelled = onCancelled;
        }

        public void ImportEmployers(List<QtacEmployer> employers)
        {
            GetSelectedOptions = options => options.Where(e => employers.Any(employer => employer.Id == (int)e.Key)).ToList();
            Import();
        }
    }
}
