/*
 * Loads one company's name, registration number and four address lines from the Company table into
 * the properties of the Employer instance on which ReadCompany is called.
 */
using System.Data.OleDb;

namespace Belvovan.CollsoftTPMImport
{
    public class Employer
    {
        public string CompanyName { get; set; }
        public string CompanyRegNo { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressLine4 { get; set; }

        /// <summary>
        /// The connection must be open; the single ? is bound by position, and a null guid is sent
        /// as an empty string.
        /// </summary>
        public void ReadCompany(OleDbConnection connection, string guid)
        {
            var cmd = connection.CreateCommand();
            cmd.CommandText = @"Select Company.[CompanyGUID], 
                                                    Company.CompanyRegNo,
                                                    Company.CompanyName,
                                                    Company.Address1,
                                                    Company.Address2,
                                                    Company.Address3,
                                                    Company.Address4   
                                                    From Company
                                                    WHERE Company.[CompanyGUID] = ?;";
            cmd.Parameters.AddWithValue("@CompanyGUID", guid ?? string.Empty);

            using (OleDbDataReader reader = cmd.ExecuteReader())
            {
                if (reader != null)
                {
                    // If several rows match, the last row's values remain; if none match, the
                    // properties keep their earlier values, which are null on a new instance.
                    while (reader.Read())
                    {

                        // ToString on a NULL column yields an empty string, so NULL values become
                        // "" rather than null.
                        this.CompanyName = reader["CompanyName"].ToString();
                        this.CompanyRegNo = reader["CompanyRegNo"].ToString();
                        this.AddressLine1 = reader["Address1"].ToString();
                        this.AddressLine2 = reader["Address2"].ToString();
                        this.AddressLine3 = reader["Address3"].ToString();
                        this.AddressLine4 = reader["Address4"].ToString();
                    }
                    reader.Close();
                }
            }
        }
    }
}
