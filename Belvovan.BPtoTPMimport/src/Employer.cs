/*
 * Copies one employer's name, registration number, address lines and Eircode from the Employers
 * table of an open SQLite connection into plain string properties. The caller opens the connection
 * and passes it in. Afterwards it reads the properties to build output.
 */
using System;
using System.Data.SQLite;
namespace Belvovan.BPtoTPMimport
{
    public class Employer
    {
        public string CompanyName { get; set; }
        public string Guid { get; set; }
        public string CompanyRegNo { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressLine4 { get; set; }
        public string Eircode { get; set; }

        /// <summary>
        /// Reads every row of Employers and overwrites all eight properties on each row, so only
        /// the last row's values survive. With no rows, the properties keep their previous values,
        /// which are null on a new object.
        /// </summary>
        public void ReadEmployer(SQLiteConnection connection)
        {
            using (var command = connection.CreateCommand())
            {

                // The query has no format placeholders or arguments, so string.Format returns it
                // unchanged.
                command.CommandText = string.Format(@"Select Name,
                                                              Employers.Guid,
                                                              EmployerRegistrationNumber,
                                                              AddressLine1,
                                                              AddressLine2,
                                                              AddressLine3,
                                                              AddressLine4,
                                                              Eircode
                                                              From Employers
                                                              ;");


                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // ToString turns a database NULL (DBNull) into an empty string, so null
                        // column values become "" rather than null.
                        CompanyName = reader["Name"].ToString();
                        Guid = reader["Guid"].ToString();
                        CompanyRegNo = reader["EmployerRegistrationNumber"].ToString();
                        AddressLine1 = reader["AddressLine1"].ToString();
                        AddressLine2 = reader["AddressLine2"].ToString();
                        AddressLine3 = reader["AddressLine3"].ToString();
                        AddressLine4 = reader["AddressLine4"].ToString();
                        Eircode = reader["Eircode"].ToString();

                    }
                    reader.Close();
                }
            }
        }
    }
}
