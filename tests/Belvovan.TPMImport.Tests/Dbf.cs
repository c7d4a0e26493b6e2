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
            var recordLength = 1 + defs.Sum(d => d.length);
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write((byte)0x03);
                w.Write(new byte[] { 117, 1, 1 });
                w.Write(rows.Length);
                w.Write((short)headerLength);
                w.Write((short)recordLength);
                w.Write(new byte[17]);
                w.Write((byte)0x03);
                w.Write(new byte[2]);
                foreach (var d in defs)
                {
                    w.Write(Encoding.ASCII.GetBytes(d.name.PadRight(11, '\0')));
                    w.Write((byte)d.type);
                    w.Write(new byte[4]);
                    w.Write((byte)d.length);
                    w.Write((byte)d.decimals);
                    w.Write(new byte[14]);
                }
                w.Write((byte)0x0D);
                foreach (var row in rows)
                {
                    w.Write((byte)' ');
                    for (var i = 0; i < defs.Count; i++)
                    {
                        var d = defs[i];
                        var value = row[i];
                        string text;
                        if (value == null)
                            text = "";
                        else if (d.type == 'N')
                            text = Convert.ToDecimal(value).ToString("F" + d.decimals, CultureInfo.InvariantCulture).PadLeft(d.length);
                        else if (d.type == 'D')
                            text = ((DateTime)value).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                        else
                            text = value.ToString();
                        w.Write(Encoding.ASCII.GetBytes(text.PadRight(d.length).Substring(0, d.length)));
                    }
                }
                w.Write((byte)0x1A);
            }
        }
    }
}
