/*
 * Runs the SQL text of ad-hoc query objects against a database connection and stores each result
 * on its query as CSV text. If execution fails, the query gets an error message instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using Belvovan.BrightPay.Cloud.Common.Services;

namespace Belvovan.BrightPay.Cloud.Common.Util
{
    public static class ClientDataUtility
        {
         /// <summary>
         /// Opens the connection only if it is not already open, and leaves it open. Queries run in
         /// list order, and a failing query does not stop the rest because populateAdHocQuery
         /// catches its own errors.
         /// </summary>
         public static void PopulateAdHocQueryList(IDbConnection connection, List<Client.Models.ClientAdHocQuery> queries)
            {
            if (!(connection.State == ConnectionState.Open))
                connection.Open();

            foreach (Client.Models.ClientAdHocQuery query in queries)
                {
                populateAdHocQuery(connection, query);
                }

            }

         public static void populateAdHocQuery(IDbConnection connection, Client.Models.ClientAdHocQuery query)
            {
            
            try
                {
                StringBuilder sb = new StringBuilder();

                IDbCommand command = connection.CreateCommand();
                command.CommandText = query.QueryText;

                using (IDataReader reader = command.ExecuteReader())
                    {
                    string[] headers = new string[reader.FieldCount];

                    for (int i = 0; i < reader.FieldCount; i++)
                        {
                        // Column names are quoted with inner quotes doubled, e.g. Say "Hi" becomes
                        // "Say ""Hi""" in the header row.
                        headers[i] = "\"" +reader.GetName(i ).Replace("\"", "\"\"") + "\"";
                        }
                    sb.AppendLine(string.Join(",",headers));


                    while (reader.Read())
                        {
                        for (int i = 0; i < reader.FieldCount; i++)
                            {
                            object val = reader.GetValue(i);
                            if (val != null)
                            {
                                // Dates go through DateTimeService rather than ToString. Other
                                // values are quoted with inner quotes doubled, and database nulls,
                                // which arrive as DBNull, print as an empty quoted field.
                                if (val is DateTime)
                                {
                                    sb.Append("\"" + DateTimeService.YYYYMMDDHHMMSS((DateTime)val) + "\"");
                                }
                                else
                                    sb.Append(string.Format("\"{0}\"", val.ToString().Replace("\"", "\"\"") ));    
                            }
                            

                            if (i < reader.FieldCount - 1)
                                sb.Append(",");
                            }

                        sb.AppendLine();

                        }
                    }


                // Success is set only after every row has been read. On an exception it is left
                // unchanged, and any partly built CSV is dropped in favour of an ERROR line
                // holding the exception type name and message.
                query.Success = true;
                query.QueryResult = sb.ToString();
                
                }
            catch (Exception ex)
                {
                query.QueryResult = "ERROR: " + ex.GetType().Name + " " + ex.Message;
                }
            }


        }

    }
