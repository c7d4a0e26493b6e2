/*
 * Two-letter jurisdiction codes; the UK value is UK, not the ISO code GB.
 */
namespace Belvovan.BrightPay.Cloud.Common.Constants
{
    public class JurisdictionCodes
    {
        public const string Ireland = "IE";
        public const string UK = "UK";
    }
}
