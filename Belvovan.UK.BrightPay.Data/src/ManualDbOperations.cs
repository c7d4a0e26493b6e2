using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Changes written straight to the data file, past the model's checks, for what a user must
    /// sometimes force.
    /// </summary>
    public static class ManualDbOperations
    {
        /// <summary>
        /// Sets the employee's leave date in the file, whatever the finalised payslips, and reads the
        /// employee back from it.
        /// </summary>
        public static void ForceLeaveDate(Employee employee, DateTime? leaveDate)
        {
            Entities context = employee.Context;
            DbConnection connection = ((EntityConnection)context.Connection).StoreConnection;
            bool isOpenedHere = connection.State != ConnectionState.Open;
            if (isOpenedHere)
            {
                connection.Open();
            }

            try
            {
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "UPDATE [Employees] SET [LeaveDate] = @leaveDate, [IsLeaver] = @isLeaver WHERE [Id] = @id";
                    AddParameter(command, "@leaveDate", leaveDate.HasValue ? (object)leaveDate.Value : DBNull.Value);
                    AddParameter(command, "@isLeaver", leaveDate.HasValue);
                    AddParameter(command, "@id", employee.Id);
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                if (isOpenedHere)
                {
                    connection.Close();
                }
            }

            context.Refresh(RefreshMode.StoreWins, employee);
        }

        private static void AddParameter(DbCommand command, string name, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
