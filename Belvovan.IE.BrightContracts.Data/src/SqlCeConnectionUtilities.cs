/*
 * Extension methods on SqlCeConnection read a single value and inspect, add, change or drop table
 * columns by building and running SQL text. Every method creates its own command and runs it at
 * once, so the connection must already be open. Table and column names pass through
 * EscapeIdentifier and go inside brackets. Data types and default values are pasted into the text
 * as given. Only the existence check uses parameters.
 */
using System;
using System.Data.SqlServerCe;

namespace Belvovan.IE.BrightContracts.Data
{

    public static class SqlCeConnectionUtilities
    {

        #region Scalar Methods

        /// <summary>
        /// ExecuteScalar returns the first column of the first row only, and null when the table
        /// has no rows.
        /// </summary>
        public static object SelectScalar(this SqlCeConnection connection, string table, string column)
        {
            SqlCeCommand command = (SqlCeCommand)connection.CreateCommand();
            command.CommandText = string.Format("SELECT [{1}] FROM [{0}]", EscapeIdentifier(table), EscapeIdentifier(column));
            return command.ExecuteScalar();
        }

        #endregion

        #region Column Methods

        /// <summary>
        /// Runs two separate commands: the existence check first, then the ALTER only when the
        /// check returned false.
        /// </summary>
        public static void CreateColumnIfNotExists(this SqlCeConnection connection, string table, string column, string dataType, object defaultValue)
        {
            if (!ColumnExists(connection, table, column))
            {
                CreateColumn(connection, table, column, dataType, defaultValue);
            }
        }

        public static bool ColumnExists(this SqlCeConnection connection, string table, string column)
        {
            SqlCeCommand command = (SqlCeCommand)connection.CreateCommand();
            command.CommandText = "SELECT CASE WHEN EXISTS(SELECT [ORDINAL_POSITION] FROM INFORMATION_SCHEMA.Columns WHERE [TABLE_NAME] = @table AND [COLUMN_NAME] = @column) THEN 1 ELSE 0 END";
            // A null name is sent as an empty string, so the check returns false rather than
            // failing on the parameter.
            command.Parameters.AddWithValue("@table", (object)table ?? string.Empty);
            command.Parameters.AddWithValue("@column", (object)column ?? string.Empty);
            // The CASE always yields 1 or 0, so the cast always has an int to unbox.
            return (int)command.ExecuteScalar() == 1;
        }

        public static void CreateColumn(this SqlCeConnection connection, string table, string column, string dataType, object defaultValue)
        {
            SqlCeCommand command = connection.CreateCommand();
            // Any non-null default makes the column NOT NULL. For example, ("T", "C", "int", 0)
            // gives ALTER TABLE [T] ADD COLUMN [C] int DEFAULT 0 NOT NULL, while a null default
            // gives int NULL. A string default must carry its own quotes because it is
            // concatenated as raw text.
            command.CommandText = string.Format
            (
                "ALTER TABLE [{0}] ADD COLUMN [{1}] {2} {3}",
                EscapeIdentifier(table), EscapeIdentifier(column), dataType, defaultValue != null ? "DEFAULT " + defaultValue + " NOT NULL" : "NULL"
            );
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Changes the type and nullability in place, keeping the column name, unlike the overload
        /// below that copies into a new column.
        /// </summary>
        public static void RedefineColumn(this SqlCeConnection connection, string table, string column, string dataType, bool isNullAllowed)
        {
            SqlCeCommand command = connection.CreateCommand();
            command.CommandText = string.Format
            (
                "ALTER TABLE [{0}] ALTER COLUMN [{1}] {2} {3}",
                EscapeIdentifier(table), EscapeIdentifier(column), dataType, isNullAllowed ? "NULL" : "NOT NULL"
            );
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Simulate the redefinition of column, by copying its values to a new column and deleting the original.
        /// </summary>
        /// <param name="connection">The instance to work on.</param>
        /// <param name="table">The table where the column to redefine is located.</param>
        /// <param name="column">The column to be redefined.</param>
        /// <param name="name">The substitute name for the column.</param>
        /// <param name="dataType">The new data type for the column.</param>
        /// <param name="defaultValue">The new default value for the column.</param>
        public static void RedefineColumn(this SqlCeConnection connection, string table, string column, string name, string dataType, object defaultValue)
        {
            // The new column must exist before the copy and the drop. Afterwards the data lives
            // under name, and the old column name no longer exists.
            CreateColumn(connection, table, name, dataType, defaultValue);
            SqlCeCommand command = (SqlCeCommand)connection.CreateCommand();
            command.CommandText = string.Format
            (
                "UPDATE [{0}] SET [{1}] = [{2}]",
                EscapeIdentifier(table), EscapeIdentifier(name), EscapeIdentifier(column)
            );
            // Copies every row, converting each value to the new column's type.
            command.ExecuteNonQuery();
            // This runs only if the copy did not throw. If the copy fails, both columns remain.
            DeleteColumn(connection, table, column);
        }

        public static void DeleteColumn(this SqlCeConnection connection, string table, string column)
        {
            SqlCeCommand command = (SqlCeCommand)connection.CreateCommand();
            command.CommandText = string.Format
            (
                "ALTER TABLE [{0}] DROP COLUMN [{1}]",
                EscapeIdentifier(table), EscapeIdentifier(column)
            );
            command.ExecuteNonQuery();
        }

        #endregion

        /// <summary>
        /// Doubles each closing bracket so it cannot end the bracketed name early. For example, a]b
        /// becomes a]]b and is written as [a]]b]. A null name stays null, which string.Format
        /// writes as empty text.
        /// </summary>
        private static string EscapeIdentifier(string identifier)
        {
            return identifier == null ? null : identifier.Replace("]", "]]");
        }

    }

}
