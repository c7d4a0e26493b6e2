using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Globalization;


namespace Belvovan.IE.BrightPay.Data
{
	// Reads a Sage Micropay .DBF file (Dbase III style) into a DataTable.
	public class SageMicropayDbfReader
	{
		FileStream _fileStream;
		bool _isEndOfFile;

		// Entry point
		public DataTable Read(string path)
		{
			OpenFile(path);	// open the .DBF file

			// Read first 12 bytes of .DBF
			ReadVbInteger();	// bytes[0:2]
			ReadVbInteger();	// bytes[2:4]
			ReadVbInteger();	// bytes[4:6]
			ReadVbInteger();	// bytes[6:8]
			short lengthOfFileHeader = ReadVbInteger();	// bytes[8:10]  Length of the file header block
			short lengthOfOneRecord = ReadVbInteger();	// bytes[10:12] Length of one record
			SkipBytes(20);	// skip bytes 12-32

			// At byte 32 we start reading the field records (32 bytes each):
			// byte 0-10 field name
			// byte 11-15 field type
			// byte 16-17 field data length
			// byte 18-31 skipped
			DataTable table = new DataTable();
			// Each field descriptor is 32 bytes, so the loop stops once fewer than 32 header bytes
			// remain before the header end, which leaves the terminator byte unread as a field.
			while (_fileStream.Position <= lengthOfFileHeader - 32)
			{
				var column = new DataColumn { ColumnName = ReadVbString(11) };
				var dataType = ReadVbString(5);	// byte[11:16]
				// The low byte is the width and the high byte the decimal count, so 522 gives a
				// 10-byte decimal field and 10 gives a 10-byte integer.
				var dataLength = ReadVbInteger();	// byte[16:18]	below 256 => Integer = length, otherwise Decimal = length % 256
				if (dataType == "N")
				{
					if (dataLength < 256)
					{
						column.DataType = typeof(int);
					}
					else
					{
						column.DataType = typeof(decimal);
					}
				}
				else if (dataType == "D")
				{
					column.DataType = typeof(DateTime);
				}
				else
				{
					column.DataType = typeof(string);
				}
				// The stored width drives how many bytes each row reads for this column, so it
				// must be the field width in bytes and never the raw value with the decimal count.
				column.ExtendedProperties["SourceDataLength"] = (column.DataType == typeof(decimal)) ? dataLength % 256 : dataLength;
				table.Columns.Add(column);
				SkipBytes(14);	// byte[18:32]	various
			}

			// Skip over the rest of the header to the start of the first record.
			SkipBytes(lengthOfFileHeader - _fileStream.Position);


			// Read data records
			int actualRecordLength = table.Columns.OfType<DataColumn>().Sum(e => (int)e.ExtendedProperties["SourceDataLength"]); // sum it in case the record length (we read from the file) is incorrect

			// Rows are read only while a whole record of the summed field widths still fits, so a
			// trailing partial record or end-of-file marker is dropped.
			while (_fileStream.Position <= _fileStream.Length - actualRecordLength)
			{
				// Any bytes in the stated record length beyond the summed widths are skipped
				// before each row, such as the leading deletion flag; a 41-byte record with 40
				// bytes of fields skips one.
				long recordStart = _fileStream.Position;
				bool isDeleted = lengthOfOneRecord > actualRecordLength && _fileStream.ReadByte() == '*';
				_fileStream.Position = recordStart;
				SkipBytes(lengthOfOneRecord - actualRecordLength);
				DataRow row = table.NewRow();
				foreach (DataColumn column in table.Columns)
				{
					// Columns are read in header order, so the column order of the table must
					// match the field order in the file.
					row[column] = GetValue(column, ReadVbString((int)column.ExtendedProperties["SourceDataLength"]));
				}
				if (!isDeleted)
				{
					table.Rows.Add(row);
				}
			}

			// The stream is only closed on success; an exception while parsing leaves it open.
			CloseFile();
			return table;
		}

		void OpenFile(string path)
		{
			// A missing or zero-length file is rejected before any header read is attempted.
			if (!File.Exists(path) || new FileInfo(path).Length == 0)
			{
				throw new Exception();
			}
			_fileStream = File.OpenRead(path);
			_isEndOfFile = false;
		}

		void CloseFile()
		{
			_fileStream.Close();
			_fileStream.Dispose();
		}

		byte[] ReadBytes(int length)
		{
			var bytes = new byte[length];
			_fileStream.Read(bytes, 0, length);
			// The end-of-file flag is set here but nothing in Read consults it; loops rely on
			// stream positions instead.
			_isEndOfFile = _fileStream.Position >= _fileStream.Length;
			return bytes;
		}

		void SkipBytes(int length)
		{
			_fileStream.Seek(length, SeekOrigin.Current);
			_isEndOfFile = _fileStream.Position == _fileStream.Length;
		}

		void SkipBytes(long length)
		{
			_fileStream.Seek(length, SeekOrigin.Current);
			_isEndOfFile = _fileStream.Position == _fileStream.Length;
		}

		short ReadVbInteger()
		{
			var bytes = ReadBytes(2);
			return (BitConverter.ToInt16(bytes, 0));
		}

		int ReadVbLong()
		{
			var bytes = ReadBytes(4);
			return (BitConverter.ToInt32(bytes, 0));
		}

		decimal ReadVbCurrency()
		{
			var bytes = ReadBytes(8);
			var value = BitConverter.ToInt64(bytes, 0);
			// The 8-byte value is a signed count of ten-thousandths, so 12345 reads as 1.2345.
			return ((decimal)value) * 0.0001M;
		}

		string ReadVbString(int length)
		{
			var bytes = ReadBytes(length);
			var value = Encoding.Default.GetString(bytes);
			// Fields are space or NUL padded, and an all-padding field becomes null so GetValue
			// stores DBNull.
			value = value.Trim(new[] { ' ', '\0' });
			return ((value.Length > 0) ? value : null);
		}

		static object GetValue(DataColumn column, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return DBNull.Value;
			}
			if (column.DataType == typeof(int))
			{
				// Numeric text that does not parse throws here and aborts the whole import, unlike
				// dates, which fall back to DBNull.
				return int.Parse(text);
			}
			if (column.DataType == typeof(decimal))
			{
				return decimal.Parse(text);
			}
			if (column.DataType == typeof(DateTime))
			{
				// Dates are stored as yyyyMMdd, and any unparsable date is
				// stored as DBNull.
				return (DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateTime) ? (object)dateTime : DBNull.Value);
			}
			return text;
		}
	}
}
