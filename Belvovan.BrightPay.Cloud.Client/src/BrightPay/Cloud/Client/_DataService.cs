/*
 * Runs SQL through any IDbConnection, binding positional values to @names found in the command
 * text. It also locates the SQLite cloud database, creating it from the embedded schema on first
 * use, and opens plain or Entity Framework connections to it. Each of the three execute helpers
 * opens a closed connection and never closes it, so callers own closing it and any reader
 * returned. DataActivityLock is a shared object callers can lock around data work; nothing here
 * takes it.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Data.SQLite;
using Belvovan.BrightPay.Cloud.Common.Services;
using System.Data.Entity.Core.EntityClient;


namespace Belvovan.BrightPay.Cloud.Client
{
    public static class _DataService
    {
        internal static object DataActivityLock;

        private const string sParamsRegex = " \\@[a-zA-Z0-9]*";

        static _DataService()
        {
            DataActivityLock = new object();
        }

        /// <summary>
        /// Returns a reader still attached to the open connection; release it with CloseReader.
        /// </summary>
        public static IDataReader ExecuteQuery(IDbConnection conn, string sCommandText, params object[] values)
        {
            IDbCommand cmd = null;
            IDataReader rdr = null;
            Dictionary<string, object> parms = new Dictionary<string, object>();

            // Only the Closed state triggers an open, and an open failure is swallowed, so the
            // error surfaces at execution instead.
            if (conn.State == ConnectionState.Closed)
            {
                try
                {
                    conn.Open();
                }
                catch
                {
                }
            }

            cmd = conn.CreateCommand();

            // With no values, the text is not parsed, and any @names run unbound.
            if (values.Count() > 0)
            {
                int iLoop = 0;
                MatchCollection mc = Regex.Matches(sCommandText, sParamsRegex);
                // Placeholders are counted by occurrence: "@a" used twice needs two values and
                // adds two parameters of that name.
                if (mc.Count == values.Count())
                {
                    foreach (Match m in mc)
                    {
                        IDbDataParameter parameter = cmd.CreateParameter();
                        // Strips the leading space and @, so " @id" becomes parameter "id".
                        parameter.ParameterName = m.Value.TrimStart(new char[] { ' ', '@' });
                        cmd.Parameters.Add(parameter);
                        // Values bind in the order their placeholders appear in the text.
                        parameter.Value = values[iLoop];
                        iLoop++;
                    }
                }
                else
                {
                    throw new Exception("InvalidParameterCount");
                }
            }


            cmd.CommandText = sCommandText;
            rdr = cmd.ExecuteReader();

            return rdr;
        }

        /// <summary>
        /// Same binding rules as ExecuteQuery; the affected row count is discarded.
        /// </summary>
        public static void ExecuteNonQuery(IDbConnection conn, string sCommandText, params object[] values)
        {
            IDbCommand cmd = null;
            Dictionary<string, object> parms = new Dictionary<string, object>();

            if (conn.State == ConnectionState.Closed)
            {
                try
                {
                    conn.Open();
                }
                catch
                {
                }
            }

            cmd = conn.CreateCommand();

            if (values.Count() > 0)
            {
                int iLoop = 0;
                MatchCollection mc = Regex.Matches(sCommandText, sParamsRegex);
                if (mc.Count == values.Count())
                {
                    foreach (Match m in mc)
                    {
                        IDbDataParameter parameter = cmd.CreateParameter();
                        parameter.ParameterName = m.Value.TrimStart(new char[] { ' ', '@' });
                        cmd.Parameters.Add(parameter);
                        parameter.Value = values[iLoop];
                        iLoop++;
                    }
                }
                else
                {
                    throw new Exception("InvalidParameterCount");
                }
            }

            cmd.CommandText = sCommandText;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same binding rules; the result is the first column of the first row.
        /// </summary>
        public static object ExecuteScalar(IDbConnection conn, string sCommandText, params object[] values)
        {
            IDbCommand cmd = null;
            object oResult = null;
            Dictionary<string, object> parms = new Dictionary<string, object>();

            if (conn.State == ConnectionState.Closed)
            {
                try
                {
                    conn.Open();
                }
                catch
                {
                }
            }

            cmd = conn.CreateCommand();

            if (values.Count() > 0)
            {
                int iLoop = 0;
                MatchCollection mc = Regex.Matches(sCommandText, sParamsRegex);
                if (mc.Count == values.Count())
                {
                    foreach (Match m in mc)
                    {
                        IDbDataParameter parameter = cmd.CreateParameter();
                        parameter.ParameterName = m.Value.TrimStart(new char[] { ' ', '@' });
                        cmd.Parameters.Add(parameter);
                        parameter.Value = values[iLoop];
                        iLoop++;
                    }
                }
                else
                {
                    throw new Exception("InvalidParameterCount");
                }
            }

            oResult = cmd.CommandText = sCommandText;
            return cmd.ExecuteScalar();
        }

        public static string GetCloudDatabasePath()
        {
            // Resolves to cloud.db inside the cloud payrolls folder.
            return FolderConstants.CloudPayrollsFolderPath + Path.DirectorySeparatorChar + "cloud.db";
        }

        /// <summary>
        /// The schema runs only when the file is missing, so an existing database is never altered
        /// here.
        /// </summary>
        public static SQLiteConnection GetCloudDatabaseConnection()
        {
            var path = GetCloudDatabasePath();
            if (!FileService.FileExists(path))
            {
                FileService.CreateFolderForFilePath(path);
                CreateNewSQLLiteDb(path, ClientResources.CloudDbSchema);
            }

            // The connection is returned unopened. shared cache lets connections in the process
            // share one cache, and DateTimeKind=Utc marks dates read back as UTC.
            var conn = new SQLiteConnection(string.Format("Data Source={0};cache=shared;DateTimeKind=Utc", path));

            return conn;
        }

        public static EntityConnection _GetCloudDatabaseConnection()
        {
            var databasePath = GetCloudDatabasePath();
            var providerName = "System.Data.SQLite";
            var sqliteBuilder = new SQLiteConnectionStringBuilder();
            sqliteBuilder.DataSource = databasePath;
            var sqliteConnectionString = sqliteBuilder.ToString();
            var entityBuilder = new EntityConnectionStringBuilder();
            entityBuilder.Provider = providerName;
            // cache=shared is appended to the built string, matching the plain connection's
            // setting.
            entityBuilder.ProviderConnectionString = sqliteConnectionString + ";cache=shared";
            entityBuilder.Metadata = @"res://*/CloudEntities.csdl|
                                    res://*/CloudEntities.ssdl|
                                    res://*/CloudEntities.msl";

            // Create a connection object using the connection string.
            var conn = new EntityConnection(entityBuilder.ToString());

            // Turn off SQLite journaling for performance
            ExecuteNonQuery(conn.StoreConnection, "PRAGMA journal_mode = OFF"); // one of OFF | MEMORY | DELETE | TRUNCATE | PERSIST
            ExecuteNonQuery(conn.StoreConnection, "PRAGMA synchronous = OFF"); // one of OFF | NORMAL | FULL | EXTRA
            // The negative value is read as kibibytes: 51200 KiB is 50 MiB.
            ExecuteNonQuery(conn.StoreConnection, "PRAGMA cache_size = -51200"); // cache size in kibibytes (i.e. * 1024 bytes), or number of pages if positive


            return conn;
        }

        private static void InitializeDB()
        {
        }

        /// <summary>
        /// Turns '*' into the SQL LIKE wildcard '%' ("*.bp" becomes "%.bp"); null gives an empty
        /// string, and '?' is left as is.
        /// </summary>
        internal static string ConvertFileWildCards(string sText)
        {
            if (sText != null)
            {
                return sText.Replace('*', '%');
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Null is ignored; Close and Dispose each run even if the other throws, and their failures
        /// are swallowed.
        /// </summary>
        internal static void CloseReader(IDataReader dr)
        {
            if (dr != null)
            {
                try
                {
                    dr.Close();
                }
                catch
                {
                }

                try
                {
                    dr.Dispose();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// SQLite creates the file on open, then each statement runs on this one connection.
        /// </summary>
        internal static void CreateNewSQLLiteDb(string sPath, string sSchemaSQL)
        {
            var connectionString = string.Format("Data Source={0}", sPath);
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            
            conn.Open();

            // Statements are split on every ';', so the schema must contain no semicolon except
            // between statements.
            var cmdStrings = sSchemaSQL.Split(new char[] { ';' });
            foreach (var cmdString in cmdStrings)
            {
                SQLiteCommand cmd = new SQLiteCommand(cmdString, conn);
                cmd.ExecuteNonQuery();
            }

            conn.Close();
        }
    }
}
