using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A tax relief method as a list offers it: the method (Key) and its description (Value).
    /// </summary>
    public class TaxReliefMethodOption
    {
        public TaxReliefMethodOption(TaxReliefMethod key, string value)
        {
            Key = key;
            Value = value;
        }

        public TaxReliefMethod Key { get; }

        public string Value { get; }

        internal static List<TaxReliefMethodOption> GetOptions()
        {
            return EnumUtilities.GetValuesAndDescriptions<TaxReliefMethod>().Select(e => new TaxReliefMethodOption(e.Key, e.Value)).ToList();
        }
    }
}
