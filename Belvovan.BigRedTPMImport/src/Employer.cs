/*
 * Reads the company details from the Account table into the properties of the Employer instance it
 * is called on. Text is copied as is, without trimming. The reader is closed at the end but the
 * connection is left open; CreateXML closes it after the call.
 */
using System.Data.OleDb;

namespace Belvovan.BigRedTPMImport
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
        public string Frequency { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Needs a closed connection because it calls Open. Each row overwrites every property, so
        /// with several rows the last one wins, and with no rows the properties stay null.
        /// </summary>
        public void ReadCompany(OleDbConnection connection)
        {
            string querycompany = @"Select 
                                                            CONAME,
                                                            ADDR1, 
                                                            ADDR2, 
                                                            ADDR3,           
                                                            PHONENO, 
                                                            POSTCODE,
                                                            EMPREGNO,      
                                                            COMPEMAIL             


                                                            FROM Account";

            connection.Open();
            var cmd = new OleDbCommand(querycompany, connection);

            var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                Name = reader["CONAME"].ToString();
                RegNumber = reader["EMPREGNO"].ToString();
                AddressLine1 = reader["ADDR1"].ToString();
                AddressLine2 = reader["ADDR2"].ToString();
                AddressLine3 = reader["ADDR3"].ToString();
                Eircode = reader["POSTCODE"].ToString();
                Email = reader["COMPEMAIL"].ToString();
                PhoneNumber = reader["PHONENO"].ToString();
            }

            reader.Close();
        }
    }
}
