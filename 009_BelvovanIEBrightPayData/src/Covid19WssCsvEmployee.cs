using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data {
    public class Covid19WssCsvEmployee {
        public string Name { get; set; }
        public string PpsNumber { get; set; }
        public string EmploymentId { get; set; }
        public bool IsEligible { get; set; }
        public decimal ARNWP { get; set; }
        public decimal Tier1 { get; set; }
        public decimal Tier1MWWS { get; set; }
        public decimal Tier1MWEPBT { get; set; }
        public decimal Tier2 { get; set; }
        public decimal Tier2MWWS { get; set; }
        public decimal Tier2MWEPBT { get; set; }
        public decimal Tier3 { get; set; }
        public decimal Tier3MWWS { get; set; }

        /// <summary>
        /// Rows are yielded lazily, so the reader stays open and parse errors surface only while
        /// the caller enumerates.
        /// </summary>
        public static IEnumerable<Covid19WssCsvEmployee> FromCsvFileContents(string csvFileContents) {
            using (var sr = new StringReader(csvFileContents))
            using (var csvReader = new CsvReader(sr)) {
                // The first three rows of the export are skipped as preamble, so the first
                // employee is taken from the fourth row. Columns 0 to 5 are read without a length
                // check, so a row shorter than six fields throws.
                foreach (var c in csvReader.RowEnumerator.Cast<string[]>().Skip(3)) {
                    yield return new Covid19WssCsvEmployee() {
                        Name = $"{c[4]} {c[5]}",
                        PpsNumber = c[0],
                        EmploymentId = c[1],
                        IsEligible = c[3].StartsWith("Y", StringComparison.OrdinalIgnoreCase),
                        ARNWP = c.Length > 11 && !string.IsNullOrEmpty(c[11]) ? decimal.Parse(c[11]) : decimal.Zero,
                        Tier1 = c.Length > 12 && !string.IsNullOrEmpty(c[12]) ? decimal.Parse(c[12]) : decimal.Zero,
                        Tier1MWWS = c.Length > 13 && !string.IsNullOrEmpty(c[13]) ? decimal.Parse(c[13]) : decimal.Zero,
                        Tier1MWEPBT = c.Length > 14 && !string.IsNullOrEmpty(c[14]) ? decimal.Parse(c[14]) : decimal.Zero,
                        Tier2 = c.Length > 15 && !string.IsNullOrEmpty(c[15]) ? decimal.Parse(c[15]) : decimal.Zero,
                        Tier2MWWS = c.Length > 16 && !string.IsNullOrEmpty(c[16]) ? decimal.Parse(c[16]) : decimal.Zero,
                        Tier2MWEPBT = c.Length > 17 && !string.IsNullOrEmpty(c[17]) ? decimal.Parse(c[17]) : decimal.Zero,
                        Tier3 = c.Length > 18 && !string.IsNullOrEmpty(c[18]) ? decimal.Parse(c[18]) : decimal.Zero,
                        Tier3MWWS = c.Length > 19 && !string.IsNullOrEmpty(c[19]) ? decimal.Parse(c[19]) : decimal.Zero,
                    };
                }
            }
        }
    }
}
