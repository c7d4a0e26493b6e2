/*
 * Holds a nominal account's name, id and code, which only derived types can set, plus a helper
 * that reads dictionary values as strings.
 */
using System;
using System.Collections.Generic;

namespace Belvovan.UK.BrightPay.Data
{
    public class NominalAccount
    {
        public string Name { get; protected set; }
        public string Id { get; protected set; }
        public string NominalCode { get; protected set; }

        public static string StringForKey(IDictionary<string, object> info, object key)
        {
            string keyString = key.ToString();
            // A missing key gives null, which Convert.ToString turns into an empty string instead
            // of throwing.
            object value = info.ContainsKey(keyString) ? info[keyString] : null;
            return Convert.ToString(value);
        }
    }
}
