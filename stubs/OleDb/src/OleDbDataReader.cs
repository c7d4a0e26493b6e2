// Stand-in for System.Data.OleDb.OleDbDataReader: forward-only rows of one SELECT, columns by ordinal or
// by name (names matched without regard to case, the first of equal names wins).
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly List<string> _names;
        private readonly List<object[]> _rows;
        private int _index = -1;
        private bool _closed;

        internal OleDbDataReader(List<string> names, List<object[]> rows)
        {
            _names = names;
            _rows = rows;
        }

        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));
        public override int Depth => 0;
        public override int FieldCount => _names.Count;
        public override bool HasRows => _rows.Count > 0;
        public override bool IsClosed => _closed;
        public override int RecordsAffected => -1;

        public override bool Read()
        {
            if (_closed)
                throw new InvalidOperationException("Invalid attempt to call Read when reader is closed.");
            return ++_index < _rows.Count;
        }

        public override bool NextResult() => false;

        public override void Close() => _closed = true;

        public override string GetName(int ordinal) => _names[ordinal];

        public override int GetOrdinal(string name)
        {
            var ordinal = _names.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (ordinal < 0)
                throw new IndexOutOfRangeException(name);
            return ordinal;
        }

        public override object GetValue(int ordinal)
        {
            if (_index < 0 || _index >= _rows.Count)
                throw new InvalidOperationException("No data exists for the row/column.");
            return _rows[_index][ordinal];
        }

        public override int GetValues(object[] values)
        {
            var count = Math.Min(values.Length, FieldCount);
            for (var i = 0; i < count; i++)
                values[i] = GetValue(i);
            return count;
        }

        public override bool IsDBNull(int ordinal) => GetValue(ordinal) is DBNull;
        public override bool GetBoolean(int ordinal) => (bool)GetValue(ordinal);
        public override byte GetByte(int ordinal) => Convert.ToByte(GetValue(ordinal));
        public override char GetChar(int ordinal) => Convert.ToChar(GetValue(ordinal));
        public override DateTime GetDateTime(int ordinal) => (DateTime)GetValue(ordinal);
        public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(GetValue(ordinal));
        public override double GetDouble(int ordinal) => Convert.ToDouble(GetValue(ordinal));
        public override float GetFloat(int ordinal) => Convert.ToSingle(GetValue(ordinal));
        public override Guid GetGuid(int ordinal) => (Guid)GetValue(ordinal);
        public override short GetInt16(int ordinal) => Convert.ToInt16(GetValue(ordinal));
        public override int GetInt32(int ordinal) => Convert.ToInt32(GetValue(ordinal));
        public override long GetInt64(int ordinal) => Convert.ToInt64(GetValue(ordinal));
        public override string GetString(int ordinal) => (string)GetValue(ordinal);
        public override string GetDataTypeName(int ordinal) => GetFieldType(ordinal).Name;

        public override Type GetFieldType(int ordinal)
        {
            foreach (var row in _rows)
            {
                if (!(row[ordinal] is DBNull))
                    return row[ordinal].GetType();
            }
            return typeof(object);
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => throw new NotSupportedException();
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => throw new NotSupportedException();
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
    }
}
