using System.Data.SQLite;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Picks the importer for the tables an HMRC Basic PAYE Tools database holds: from 2016/17 the shared tables
    /// (bpt_shared_employerpcd), before that the bptrti_ ones.
    /// </summary>
    public static class HmrcBasicToolsImporter
    {
        public static IHmrcBasicToolsImporter Get(string importFilePath, string importToPath, bool importYearToDateTotals)
        {
            bool isShared = false;
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection($"Data Source={Entities.FormatAsSQLiteDataSource(importFilePath)}"))
                {
                    connection.Open();
                    isShared = new SQLiteCommand("SELECT 1 FROM sqlite_master WHERE type = 'table' AND name = 'bpt_shared_employerpcd'", connection).ExecuteScalar() != null;
                }
            }
            catch (SQLiteException)
            {
                // Not a database: the importer's GetEmployers reports it.
            }

            return isShared
                ? (IHmrcBasicToolsImporter)new HmrcBasicToolsImporter1617(importFilePath, importToPath, importYearToDateTotals)
                : new HmrcBasicToolsImporter1516(importFilePath, importToPath, importYearToDateTotals);
        }
    }
}
