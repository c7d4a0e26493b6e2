using System;
using System.Data;
using System.Data.Common;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Keeps a connection open for the length of a using block: opens it if it was closed and closes
    /// it again on dispose, leaving a connection that was already open as it was.
    /// </summary>
    internal sealed class DbConnectionPersistor : IDisposable
    {
        private readonly DbConnection _connection;
        private readonly bool _isOpenedHere;

        public DbConnectionPersistor(DbConnection connection)
        {
            _connection = connection;
            if (_connection.State != ConnectionState.Open)
            {
                _connection.Open();
                _isOpenedHere = true;
            }
        }

        public void Dispose()
        {
            if (_isOpenedHere)
            {
                _connection.Close();
            }
        }
    }
}
