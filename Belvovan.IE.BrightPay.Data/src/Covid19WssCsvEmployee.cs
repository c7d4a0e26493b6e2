/*
 * Turns the text of a CSV export into one record per data row, holding identity fields, a yes/no
 * eligibility flag and ten optional decimal amounts. Parsing is lazy: rows are read and converted
 * only as the caller enumerates, and the readers stay open until enumeration ends or is abandoned.
 */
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
        /// The first three rows are skipped as headers. Columns 0, 1, 3, 4 and 5 must exist in
        /// every row or indexing throws, while columns 2 and 6 to 10 are never read.
        /// </summary>
        public static IEnumerable<Covid19WssCsvEmployee> FromCsvFileContents(string csvFileContents) {
            using (var sr = new StringReader(csvFileContents))
            using (var csvReader = new CsvReader(sr)) {
                foreach (var fields in csvReader.RowEnumerator.Cast<string[]>().Skip(3)) {
                    // Each amount column from 11 to 19 is optional: a short row or an empty cell
                    // gives zero, but non-numeric text makes decimal.Parse throw, using the
                    // current culture's number format. The name is first and last name joined by
                    // one space, and eligibility is any value starting with "Y" or "y".
                    yield return new Covid19WssCsvEmployee() {
                        Name = $"{fields[4]} {fields[5]}",
                        PpsNumber = fields[0],
                        EmploymentId = fields[1],
                        IsEligible = fields[3].StartsWith("Y", StringComparison.OrdinalIgnoreCase),
                        ARNWP = fields.Length > 11 && !string.IsNullOrEmpty(fields[11]) ? decimal.Parse(fields[11]) : decimal.Zero,
                        Tier1 = fields.Length > 12 && !string.IsNullOrEmpty(fields[12]) ? decimal.Parse(fields[12]) : decimal.Zero,
                        Tier1MWWS = fields.Length > 13 && !string.IsNullOrEmpty(fields[13]) ? decimal.Parse(fields[13]) : decimal.Zero,
                        Tier1MWEPBT = fields.Length > 14 && !string.IsNullOrEmpty(fields[14]) ? decimal.Parse(fields[14]) : decimal.Zero,
                        Tier2 = fields.Length > 15 && !string.IsNullOrEmpty(fields[15]) ? decimal.Parse(fields[15]) : decimal.Zero,
                        Tier2MWWS = fields.Length > 16 && !string.IsNullOrEmpty(fields[16]) ? decimal.Parse(fields[16]) : decimal.Zero,
                        Tier2MWEPBT = fields.Length > 17 && !string.IsNullOrEmpty(fields[17]) ? decimal.Parse(fields[17]) : decimal.Zero,
                        Tier3 = fields.Length > 18 && !string.IsNullOrEmpty(fields[18]) ? decimal.Parse(fields[18]) : decimal.Zero,
                        Tier3MWWS = fields.Length > 19 && !string.IsNullOrEmpty(fields[19]) ? decimal.Parse(fields[19]) : decimal.Zero,
                    };
                }
            }
        }
    }
}
