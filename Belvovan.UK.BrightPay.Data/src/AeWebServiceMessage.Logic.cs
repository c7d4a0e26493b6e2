using System.Collections.Generic;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class AeWebServiceMessage : IWithAttributes
    {
        public Dictionary<string, object> AttributesDictionary { get; set; }

        public bool HasAttribute(string key)
        {
            return this.GetAttribute(key) != null;
        }
    }
}
