/*
 * Keeps a log of payslip state changes in the PayslipStateChanges table, one row per change with a
 * UTC time and an integer type. Add writes rows, SelectMostRecentDate reads the newest time for
 * one type, and DeleteAll clears a payslip's rows. SelectAll lists one employee's history through
 * the period joins, oldest first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
	public static class PayslipStateChange
	{
		internal static void Add(DbConnection connection, long payslipId, PayslipStateChangeType type)
		{
			// Any exception, including one from the insert, is caught and discarded, so a failed
			// write adds no row and the caller is not told.
			try
			{
				using (new DbConnectionPersistor(connection))
				{
					using (var c = connection.CreateCommand())
					{
						// The u format writes the current UTC time as universal sortable text in
						// quotes, and the enum is stored as its integer value.
						c.CommandText = string.Format(
							@"INSERT INTO [PayslipStateChanges] ([PayslipId], [Date], [Type]) VALUES ({0}, '{1:u}', {2})",
							payslipId, DateTime.UtcNow, (int)type
						);

						c.ExecuteNonQuery();
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Nothing runs until the caller enumerates, a null employee yields an empty sequence, and
		/// the using scopes stay open until enumeration ends or is abandoned.
		/// </summary>
		public static IEnumerable<object> SelectAll(Employee employee)
		{
			if (employee == null)
				yield break;

			var connection = employee.Context.GetStoreConnection();
			using (new DbConnectionPersistor(connection))
			{
				using (var command = connection.CreateCommand())
				{
					command.CommandText = string.Format(
						@"
						SELECT [PayslipStateChanges].[Date], [PeriodTypes].Name, [Periods].Number, [PayslipStateChanges].[Type]
						FROM [PayslipStateChanges]
							INNER JOIN [Payslips] ON [PayslipStateChanges].[PayslipId] = [Payslips].[Id]
							INNER JOIN [Periods] ON [Payslips].[PeriodId] = [Periods].[Id]
							INNER JOIN [PeriodTypes] ON [Periods].[PeriodTypeId] = [PeriodTypes].[Id]
						WHERE [Payslips].[EmployeeId] = {0}
						ORDER BY [Date]
					",
						employee.Id
					);

					using (var dr = command.ExecuteReader())
					{
						while (dr.Read())
							yield return new
							{
								Date = dr.GetDateTime(0),
								PeriodName = string.Format(
									"{0} {1}",
									dr[1],
									dr[2]
								),
								Type = (PayslipStateChangeType)dr.GetInt32(3)
							};
					}
				}
			}
		}

		internal static DateTime? SelectMostRecentDate(DbConnection connection, long payslipId, PayslipStateChangeType type)
		{
			using (new DbConnectionPersistor(connection))
			{
				using (var c = connection.CreateCommand())
				{
					c.CommandText = string.Format(
						@"SELECT [Date] FROM [PayslipStateChanges] WHERE [PayslipId] = {0} AND [Type] = {1} ORDER BY [Date] DESC LIMIT 1",
						payslipId, (int)type
					);

					// With no matching row the result is not a DateTime, so the method falls
					// through and returns null.
					var result = c.ExecuteScalar();
					if (result is DateTime)
						return (DateTime)result;
				}
			}
			return null;
		}

		internal static void DeleteAll(DbConnection connection, long payslipId)
		{
			using (new DbConnectionPersistor(connection))
			{
				using (var c = connection.CreateCommand())
				{
					c.CommandText = string.Format(
						@"DELETE FROM [PayslipStateChanges] WHERE [PayslipId] = {0}",
						payslipId
					);

					c.ExecuteNonQuery();
				}
			}
		}
	}
}
