using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Belvovan.Utilities
{
	/// <summary>
	/// Reads comma separated rows: fields may be quoted, a doubled quote inside quotes stands for
	/// one quote, and a quoted field may run over several lines. Lines are read one at a time as
	/// rows are asked for, so a reader handed in is left just after the last row taken, and is
	/// not closed.
	/// </summary>
	public class CsvReader : IDisposable
	{
		private readonly TextReader _reader;
		private readonly bool _isReaderOwned;
		private readonly int _linesToSkip;
		private readonly bool _isBlankLineSkipped;

		public CsvReader(string path)
			: this(new StreamReader(path, Encoding.Default, true), 0, false)
		{
			_isReaderOwned = true;
		}

		/// <param name="linesToSkip">Lines passed over before the first row, such as a header.</param>
		/// <param name="isBlankLineSkipped">Whether empty lines give no row.</param>
		public CsvReader(TextReader reader, int linesToSkip = 0, bool isBlankLineSkipped = false)
		{
			_reader = reader;
			_linesToSkip = linesToSkip;
			_isBlankLineSkipped = isBlankLineSkipped;
		}

		/// <summary>
		/// Yields each row as a string[].
		/// </summary>
		public IEnumerable RowEnumerator
		{
			get
			{
				for (var i = 0; i < _linesToSkip; i++)
				{
					if (_reader.ReadLine() == null) yield break;
				}
				string line;
				while ((line = _reader.ReadLine()) != null)
				{
					if (_isBlankLineSkipped && line.Trim().Length == 0) continue;
					yield return ParseRow(line);
				}
			}
		}

		private string[] ParseRow(string line)
		{
			var fields = new List<string>();
			var field = new StringBuilder();
			var isQuoted = false;
			var i = 0;
			while (true)
			{
				if (i >= line.Length)
				{
					if (isQuoted)
					{
						// The quoted field goes on in the next line.
						var next = _reader.ReadLine();
						if (next == null) break;
						field.Append(Environment.NewLine);
						line = next;
						i = 0;
						continue;
					}
					break;
				}
				var c = line[i++];
				if (isQuoted)
				{
					if (c == '"')
					{
						if (i < line.Length && line[i] == '"')
						{
							field.Append('"');
							i++;
						}
						else
						{
							isQuoted = false;
						}
					}
					else
					{
						field.Append(c);
					}
				}
				else if (c == '"')
				{
					isQuoted = true;
				}
				else if (c == ',')
				{
					fields.Add(field.ToString());
					field.Clear();
				}
				else
				{
					field.Append(c);
				}
			}
			fields.Add(field.ToString());
			return fields.ToArray();
		}

		public void Dispose()
		{
			if (_isReaderOwned) _reader.Dispose();
		}
	}
}
