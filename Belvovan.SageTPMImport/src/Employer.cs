/*
 * Reads the company details from the PAYCOMP table into this object's own properties. ReadCompany
 * opens the connection it is given and leaves it open. That is why it must be called first with a
 * closed connection, and Employee.ReadEmployees then reuses the open connection.
 */
using System.Data.OleDb;

namespace Belvovan.SageTPMImport
{
    public class Employer
    {
        public string Name { get; set; }

        public string RegNumber { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string AddressLine3 { get; set; }

        public string AddressLine4 { get; set; }

        public string Eircode { get; set; }

        /// <summary>
        /// Keeps the raw frequency code. ReadEmployees reads it as "W" for Weekly, "F" for
        /// Fortnightly, and anything else as Monthly.
        /// </summary>
        public string Frequency { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }

        /// <summary>
        /// Each row overwrites the properties, so with several PAYCOMP rows the last one wins. With
        /// none, every property stays null, and a null Frequency makes all employees Monthly.
        /// </summary>
        public void ReadCompany(OleDbConnection connection)
        {

            connection.Open();

            var command = new OleDbCommand(
                string.Format(@"Select 
                                                            NAME, 
                                                            ADDRESS1, 
                                                            ADDRESS2, 
                                                            ADDRESS3, 
                                                            ADDRESS4, 
                                                            REGD_NO, 
                                                            EIRCODE,
                                                            FREQUENCY,
EMAIL,
TELEPHONE


                                                            FROM PAYCOMP"), connection);

            // ToString on a DBNull column gives an empty string, so a row that is read never
            // leaves a property null.
            var reader = command.ExecuteReader();



            while (reader.Read())

            {

                Name = reader["NAME"].ToString();



                RegNumber = reader["REGD_NO"].ToString();



                AddressLine1 = reader["ADDRESS1"].ToString();



                AddressLine2 = reader["ADDRESS2"].ToString();



                AddressLine3 = reader["ADDRESS3"].ToString();



                AddressLine4 = reader["ADDRESS4"].ToString();



                Eircode = reader["EIRCODE"].ToString();



                Frequency = reader["FREQUENCY"].ToString();

                Email = reader["EMAIL"].ToString();
                PhoneNumber = reader["TELEPHONE"].ToString();

            }



            reader.Close();

        }
    }
}
