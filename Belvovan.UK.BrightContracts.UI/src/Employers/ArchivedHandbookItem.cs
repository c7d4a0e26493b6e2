using System;

namespace Belvovan.UK.BrightContracts.UI.Employers
{
    /// <summary>
    /// One row of the archived handbook list, with date and staff count (as the IE program's
    /// Summary/ArchivedHandbookItem.cs).
    /// </summary>
    public class ArchivedHandbookItem
    {
        public long Id { get; set; }
        public DateTime Date { get; set; }
        public int NumberOfEmployees { get; set; }
    }
}
