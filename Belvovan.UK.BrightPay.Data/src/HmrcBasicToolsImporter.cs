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

        /// <summary>
        /// The NI table for an id that both importers' SQL gives a letter (A 1, B 2, C 3, J 8, M 14, Z 15);
        /// any other id is table A.
        /// </summary>
        internal static NationalInsuranceTable NationalInsuranceTableFromId(long id)
        {
            switch (id)
            {
                case 2:
                    return NationalInsuranceTable.B;
                case 3:
                    return NationalInsuranceTable.C;
                case 8:
                    return NationalInsuranceTable.J;
                case 14:
                    return NationalInsuranceTable.M;
                case 15:
                    return NationalInsuranceTable.Z;
                default:
                    return NationalInsuranceTable.A;
            }
        }
    }
}
