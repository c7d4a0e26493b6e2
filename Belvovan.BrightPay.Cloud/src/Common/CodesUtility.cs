/*
 * Holds fixed tables that map integer codes to the names of UK countries and of genders, each
 * built on first access. It offers lookups from code to name and from country name back to code.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace Belvovan.BrightPay.Cloud.Common
{
    public class CodesUtility
        {

        #region Country Codes
        static Dictionary<int, string> _CountryCodes;
         public static Dictionary<int, string> CountryCodes
            {
            get
                {
                // Filled only on the first read; later reads return the same dictionary.
                if (_CountryCodes == null)
                    {
                    _CountryCodes = new Dictionary<int, string>();

                    _CountryCodes.Add(1, "England");
                    _CountryCodes.Add(2, "Northern Ireland");
                    _CountryCodes.Add(3, "Scotland");
                    _CountryCodes.Add(4, "Wales");
                    _CountryCodes.Add(5, "Outside of UK");
                    }
                return _CountryCodes;
                }
            }

        public static string CountryName(long iCountryID)
            {
            return CountryName((int)iCountryID); 
            }

        /// <summary>
        /// 0 maps to an empty string, and any other code missing from the table maps to the marker
        /// "COUNTRY_NOT_DEFINED". For example, 3 gives "Scotland" and 9 gives the marker.
        /// </summary>
        public static string CountryName(int iCountryID)
            {
            if (iCountryID == 0)
                return String.Empty;
            else if (CountryCodes.ContainsKey(iCountryID))
                {
                return CountryCodes[iCountryID];
                }
            else
                return "COUNTRY_NOT_DEFINED";
            
            }

        /// <summary>
        /// Trims the name and compares it without regard to case, so " wales " yields 4. No match
        /// returns 0, the code CountryName turns into an empty string. A null name throws at Trim.
        /// </summary>
        public static int GetCountryCode(string countryName)
        {
            string testName = countryName.Trim();
            foreach (int code in CodesUtility.CountryCodes.Keys)
            {
                if(String.Compare(CodesUtility.CountryCodes[code],testName,true) == 0)
                    return code;
            }
            return 0;
        }

        #endregion
        #region Gender Codes
        static Dictionary<int, string> _genderCodes;
        public static Dictionary<int, string> GenderCodes 
        {
            get
            {
                if (_genderCodes == null)
                {
                    _genderCodes = new Dictionary<int, string>();

                    _genderCodes.Add(0, "Unknown");
                    _genderCodes.Add(1, "Male");
                    _genderCodes.Add(2, "Female");
                }
                return _genderCodes;
            }
        }

        public static string GenderName(long iGenderID)
        {
            return GenderName((int)iGenderID);
        }

        public static string GenderName(int iGenderID)
        {
            // The zero check runs before the table lookup, so 0 returns an empty string rather
            // than the table's "Unknown". Codes outside the table also return empty.
            if (iGenderID == 0)
                return String.Empty;
            else if (GenderCodes.ContainsKey(iGenderID))
            {
                return GenderCodes[iGenderID];
            }
            else
                return "";
        }


        #endregion


    }

    }
