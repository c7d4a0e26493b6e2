using System;
using System.IO;
using System.Linq;
using System.Text;
using Belvovan.IE.BrightPay.Data;
using Xunit;

namespace Belvovan.IE.BrightPay.Data.Tests
{
    /// <summary>
    /// The Sage Micropay employees file as the new employer window reads it (ImportFromSageMicropayDialog).
    /// </summary>
    public class SageMicropayDbfReaderTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".DBF");

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        /// <summary>
        /// A dBase III file: a 32-byte header, a 32-byte descriptor per field (name, type, width,
        /// decimal count) and the terminator, then records led by their deletion flag.
        /// </summary>
        private void WriteDbf(string[][] fields, string[] records)
        {
            var recordLength = 1;
            foreach (var field in fields)
            {
                recordLength += int.Parse(field[2]);
            }
            using (var writer = new BinaryWriter(File.Create(_filePath)))
            {
                writer.Write((byte)3);
                writer.Write(new byte[3]);
                writer.Write(records.Length);
                writer.Write((short)(32 + 32 * fields.Length + 1));
                writer.Write((short)recordLength);
                writer.Write(new byte[20]);
                foreach (var field in fields)
                {
                    writer.Write(Encoding.ASCII.GetBytes(field[0].PadRight(11, '\0')));
                    writer.Write((byte)field[1][0]);
                    writer.Write(new byte[4]);
                    writer.Write(byte.Parse(field[2]));
                    writer.Write(byte.Parse(field[3]));
                    writer.Write(new byte[14]);
                }
                writer.Write((byte)0x0D);
                foreach (var record in records)
                {
                    writer.Write(Encoding.ASCII.GetBytes(record));
                }
            }
        }

        [Fact]
        public void LiveRecordsAreReadWithTheirDatesAndDecimals()
        {
            WriteDbf(
                new[] { new[] { "NAME", "C", "10", "0" }, new[] { "START_DATE", "D", "8", "0" }, new[] { "RATE", "N", "6", "1" }, new[] { "HOURS", "N", "3", "0" } },
                new[] { " Ann       20260105  12.5 39", "*Tom       20250601  15.0 20" });

            var table = new SageMicropayDbfReader().Read(_filePath);

            var row = Assert.Single(table.Rows.Cast<System.Data.DataRow>());
            Assert.Equal("Ann", row["NAME"]);
            Assert.Equal(new DateTime(2026, 1, 5), row["START_DATE"]);
            Assert.Equal(12.5m, row["RATE"]);
            Assert.Equal(39, row["HOURS"]);
        }
    }
}
