// Stand-in for the table reading of the Jet/ACE dBASE and Visual FoxPro OLE DB providers: reads one
// dBASE III/IV or Visual FoxPro .dbf file (header, field descriptors, records; deleted records skipped).
// Memo and general fields (kept in .dbt/.fpt files) come back as DBNull.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace System.Data.OleDb
{
    internal sealed class DbfTable
    {
        private static readonly DateTime BlankDate = new DateTime(1899, 12, 30);

        public List<string> Names { get; } = new List<string>();
        public List<object[]> Rows { get; } = new List<object[]>();

        public static string FindFile(string folder, string table)
        {
            foreach (var file in Directory.GetFiles(folder))
            {
                if (string.Equals(Path.GetFileName(file), table + ".dbf", StringComparison.OrdinalIgnoreCase))
                    return file;
            }
            return null;
        }

        /// <param name="foxPro">FoxPro hands back character fields padded, blank dates as 1899-12-30 and blank numbers
        /// as 0; Jet and ACE trim trailing blanks from character fields and hand back blank values as DBNull.</param>
        public DbfTable(string path, bool foxPro)
        {
            var bytes = File.ReadAllBytes(path);
            var recordCount = BitConverter.ToInt32(bytes, 4);
            int headerLength = BitConverter.ToInt16(bytes, 8);
            int recordLength = BitConverter.ToInt16(bytes, 10);
            var encoding = Encoding.GetEncoding(bytes[29] == 0x01 ? 437 : bytes[29] == 0x02 ? 850 : 1252);

            var fields = new List<(char Type, int Offset, int Length, int Decimals)>();
            var offset = 1;
            for (var pos = 32; pos + 32 <= headerLength && bytes[pos] != 0x0D; pos += 32)
            {
                var name = Encoding.ASCII.GetString(bytes, pos, 11).TrimEnd('\0', ' ');
                var type = (char)bytes[pos + 11];
                int length = bytes[pos + 16];
                if (type != '0') // the FoxPro _NullFlags system field is not a column
                {
                    Names.Add(name);
                    fields.Add((type, offset, length, bytes[pos + 17]));
                }
                offset += length;
            }

            for (var record = 0; record < recordCount; record++)
            {
                var start = headerLength + record * recordLength;
                if (start + recordLength > bytes.Length || bytes[start] == 0x1A)
                    break;
                if (bytes[start] == '*')
                    continue;
                var row = new object[fields.Count];
                for (var i = 0; i < fields.Count; i++)
                {
                    var field = fields[i];
                    row[i] = ReadValue(bytes, start + field.Offset, field.Type, field.Length, encoding, foxPro);
                }
                Rows.Add(row);
            }
        }

        private static object ReadValue(byte[] bytes, int at, char type, int length, Encoding encoding, bool foxPro)
        {
            var text = type == 'C' ? encoding.GetString(bytes, at, length) : Encoding.ASCII.GetString(bytes, at, length).Trim(' ', '\0');
            switch (type)
            {
                case 'C':
                    return foxPro ? text : text.TrimEnd(' ');
                case 'N':
                case 'F':
                    if (text.Length == 0 || text.Trim('*').Length == 0)
                        return foxPro ? (object)0m : DBNull.Value;
                    var number = decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
                    return foxPro ? (object)number : (double)number;
                case 'D':
                    if (DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                        return date;
                    return foxPro ? (object)BlankDate : DBNull.Value;
                case 'L':
                    if ("TtYy".IndexOf(text.Length > 0 ? text[0] : '?') >= 0)
                        return true;
                    if ("FfNn".IndexOf(text.Length > 0 ? text[0] : '?') >= 0)
                        return false;
                    return foxPro ? (object)false : DBNull.Value;
                case 'I':
                    return BitConverter.ToInt32(bytes, at);
                case 'Y':
                    return BitConverter.ToInt64(bytes, at) / 10000m;
                case 'B':
                    return BitConverter.ToDouble(bytes, at);
                case 'T':
                    var day = BitConverter.ToInt32(bytes, at);
                    if (day == 0)
                        return foxPro ? (object)BlankDate : DBNull.Value;
                    // Julian day number 2415019 is 1899-12-30
                    return BlankDate.AddDays(day - 2415019).AddMilliseconds(BitConverter.ToInt32(bytes, at + 4));
                default:
                    return DBNull.Value;
            }
        }
    }
}
