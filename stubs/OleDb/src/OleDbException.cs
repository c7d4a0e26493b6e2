// Stand-in for System.Data.OleDb.OleDbException: the error the OLE DB provider raises.
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbException : DbException
    {
        internal OleDbException(string message) : base(message)
        {
        }
    }
}
