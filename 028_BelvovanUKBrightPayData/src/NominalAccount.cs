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
            string keyS = key.ToString();
            object objectS = info.ContainsKey(keyS) ? info[keyS] : null;
            return Convert.ToString(objectS);
        }
    }
}
