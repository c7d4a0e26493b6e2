/*
 * Return kinds, numbered 0 to 3 in order. Only SupplementaryAmended has a Description, which
 * spaces its two words.
 */
using System.ComponentModel;
using Belvovan.IE.Workings;
namespace Belvovan.IE.BrightPay.Data
{
    public enum CsoEhecsReturnType
    {
        Original,
        Amended,
        Supplementary,
        [Description("Supplementary Amended")]
        SupplementaryAmended
    }
}
