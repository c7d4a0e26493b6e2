// Stand-in for System.Data.OleDb (Windows OLE DB providers): compiled into each program that reads DBF
// tables, so that its `using System.Data.OleDb` code binds to Belvovan.Stubs.OleDb (referenced with
// Aliases="oledb") instead of the framework's OleDb classes, which throw NotImplementedException on Mono.
extern alias oledb;

global using OleDbConnection = oledb::System.Data.OleDb.OleDbConnection;
global using OleDbCommand = oledb::System.Data.OleDb.OleDbCommand;
global using OleDbDataReader = oledb::System.Data.OleDb.OleDbDataReader;
