using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.BrightPay.Cloud.Common.Util;

namespace Belvovan.BrightPay.Cloud.Common.Services
{
    /// <summary>
    /// Identities and hashes of identifying text.
    /// </summary>
    public static class IdentityService
    {
        public static string NewGuidIdentity
        {
            get { return Guid.NewGuid().ToString(); }
        }

        /// <summary>
        /// Hex SHA-256 of the UTF-8 text. With bIgnoreCase the text is lowered first, so values differing only in case share a hash.
        /// </summary>
        public static string GetHashString(string sValue, bool bIgnoreCase = false)
        {
            string sText = sValue ?? string.Empty;
            if (bIgnoreCase)
                sText = sText.ToLowerInvariant();
            byte[] bytes = TextService.GetBytes(sText);
            return SignUtil.GetHexCodeString(SignUtil.CalculateSHA256Hash(bytes, 0, bytes.Length));
        }

        /// <summary>
        /// One hash for a list of values, whatever their order.
        /// </summary>
        public static string GetHashForStringList(List<string> values)
        {
            var sorted = values.OrderBy(v => v, StringComparer.Ordinal);
            return GetHashString(string.Join("\n", sorted));
        }
    }
}
