/*
 * Holds an integer id, a date and an employee count, with no behaviour.
 */
using System;

namespace Belvovan.IE.BrightContracts.UI.Summary
{
    public class ArchivedHandbookItem
    {
        public int Id { get; set; }
        public DateTime Date { get; set; }
        public int NumberOfEmployees { get; set; }
    }
}
