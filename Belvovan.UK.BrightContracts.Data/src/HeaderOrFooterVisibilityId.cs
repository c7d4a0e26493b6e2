/*
 * Ids that choose whether a header or footer appears on all pages, even pages or odd pages.
 */
namespace Belvovan.UK.BrightContracts.Data
{
    public static class HeaderOrFooterVisibilityId
    {
        public const long AllPages = 1;
        public const long EvenPages = 2;
        public const long OddPages = 3;
    }
}
