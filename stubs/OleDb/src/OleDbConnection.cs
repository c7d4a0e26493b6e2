// Stand-in for System.Data.OleDb.OleDbConnection with the Jet/ACE dBASE and Visual FoxPro OLE DB
// providers (Windows components; Mono's OleDbConnection throws NotImplementedException). The folder
// named by "Data Source" holds the tables, one .dbf file each. Access (.mdb/.accdb) files are not read.
using System.Data.Common;
using System.IO;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        private ConnectionState _state = ConnectionState.Closed;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get; set; }

        public override string Database => string.Empty;

        public override string DataSource => GetValue("Data Source") ?? string.Empty;

        public string Provider => GetValue("Provider") ?? string.Empty;

        public override string ServerVersion => "04.00.0000";

        public override ConnectionState State => _state;

        /// <summary>
        /// The Visual FoxPro provider pads character values and hands back blank dates and numbers as values
        /// (1899-12-30, 0, false); Jet and ACE trim character values and hand back blanks as DBNull.
        /// </summary>
        internal bool IsFoxPro => Provider.StartsWith("VFPOLEDB", StringComparison.OrdinalIgnoreCase);

        public override void Open()
        {
            if (_state == ConnectionState.Open)
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            if (!Directory.Exists(DataSource))
                throw new OleDbException(File.Exists(DataSource)
                    ? $"'{DataSource}' is not a folder of dBASE or FoxPro tables; this stand-in reads no other database files."
                    : $"'{DataSource}' is not a valid path.");
            _state = ConnectionState.Open;
        }

        public override void Close()
        {
            _state = ConnectionState.Closed;
        }

        public new OleDbCommand CreateCommand()
        {
            return new OleDbCommand(null, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new NotSupportedException();
        }

        private string GetValue(string key)
        {
            foreach (var part in (ConnectionString ?? string.Empty).Split(';'))
            {
                var index = part.IndexOf('=');
                if (index > 0 && string.Equals(part.Substring(0, index).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return part.Substring(index + 1).Trim();
            }
            return null;
        }
    }
}
