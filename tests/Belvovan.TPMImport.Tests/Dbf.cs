using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Belvovan.TPMImport.Tests
{
    /// <summary>
    /// Writes a dBASE IV table: fields "NAME:C20", "NAME:N10.2", "NAME:D"; rows give each field's value
    /// (string, number, DateTime or null for blank).
    /// </summary>
    internal static class Dbf
    {
        public static void Write(string path, string[] fields, params object[][] rows)
        {
            var defs = fields.Select(f =>
            {
                var name = f.Split(':')[0];
                var spec = f.Split(':')[1];
                var type = spec[0];
                var size = type == 'D' ? "8" : spec.Substring(1);
                var length = int.Parse(size.Split('.')[0]);
                var decimals = size.Contains('.') ? int.Parse(size.Split('.')[1]) : 0;
                return (name, type, length, decimals);
            }).ToList();
            var headerLength = 32 + 32 * defs.Count + 1;
            var recordLength = 1 + defs.Sum(field => field.length);
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write((byte)0x03);
                writer.Write(new byte[] { 117, 1, 1 });
                writer.Write(rows.Length);
                writer.Write((short)headerLength);
                writer.Write((short)recordLength);
                writer.Write(new byte[17]);
                writer.Write((byte)0x03);
                writer.Write(new byte[2]);
                foreach (var field in defs)
                {
                    writer.Write(Encoding.ASCII.GetBytes(field.name.PadRight(11, '\0')));
                    writer.Write((byte)field.type);
                    writer.Write(new byte[4]);
                    writer.Write((byte)field.length);
                    writer.Write((byte)field.decimals);
                    writer.Write(new byte[14]);
                }
                writer.Write((byte)0x0D);
                foreach (var row in rows)
                {
                    writer.Write((byte)' ');
                    for (var i = 0; i < defs.Count; i++)
                    {
                        var field = defs[i];
                        var value = row[i];
                        string text;
                        if (value == null)
                            text = "";
                        else if (field.type == 'N')
                            text = Convert.ToDecimal(value).ToString("F" + field.decimals, CultureInfo.InvariantCulture).PadLeft(field.length);
                        else if (field.type == 'D')
                            text = ((DateTime)value).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                        else
                            text = value.ToString();
                        writer.Write(Encoding.ASCII.GetBytes(text.PadRight(field.length).Substring(0, field.length)));
                    }
                }
                writer.Write((byte)0x1A);
            }
        }
    }
}
