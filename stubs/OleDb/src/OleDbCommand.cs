// Stand-in for System.Data.OleDb.OleDbCommand with the Jet/ACE dBASE and Visual FoxPro providers: runs
// "SELECT column, ... FROM table" against the table's .dbf file in the connection's folder.
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand
    {
        private static readonly Regex Select = new Regex(@"^\s*select\s+(?<columns>.+?)\s+from\s+\[?(?<table>\w+)\]?\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static readonly Regex Column = new Regex(@"^(\[?\w+\]?\.)?\[?(?<name>\w+)\]?$");

        public OleDbCommand()
        {
        }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new OleDbConnection Connection { get; set; }
        public new OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        protected override DbConnection DbConnection
        {
            get => Connection;
            set => Connection = (OleDbConnection)value;
        }

        protected override DbParameterCollection DbParameterCollection => Parameters;
        protected override DbTransaction DbTransaction { get; set; }

        public new OleDbDataReader ExecuteReader()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection. The connection's current state is closed.");

            var match = Select.Match(CommandText ?? string.Empty);
            if (!match.Success)
                throw new OleDbException("Only SELECT column, ... FROM table is supported by this stand-in.");

            var table = match.Groups["table"].Value;
            var file = DbfTable.FindFile(Connection.DataSource, table);
            if (file == null)
                throw new OleDbException($"The database engine could not find the object '{table}'.");
            var data = new DbfTable(file, Connection.IsFoxPro);

            var names = new List<string>();
            var ordinals = new List<int>();
            foreach (var item in match.Groups["columns"].Value.Split(','))
            {
                var column = Column.Match(item.Trim());
                var ordinal = column.Success
                    ? data.Names.FindIndex(n => string.Equals(n, column.Groups["name"].Value, StringComparison.OrdinalIgnoreCase))
                    : -1;
                if (ordinal < 0)
                    throw new OleDbException($"SQL: Column '{item.Trim()}' is not found.");
                names.Add(column.Groups["name"].Value);
                ordinals.Add(ordinal);
            }

            return new OleDbDataReader(names, data.Rows.Select(row => ordinals.Select(o => row[o]).ToArray()).ToList());
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader();
        }

        public override int ExecuteNonQuery()
        {
            throw new NotSupportedException();
        }

        public override object ExecuteScalar()
        {
            throw new NotSupportedException();
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }
    }
}
