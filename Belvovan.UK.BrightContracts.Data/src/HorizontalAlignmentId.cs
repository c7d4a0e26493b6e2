/*
 * Numeric ids for left, centre and right horizontal alignment.
 */
namespace Belvovan.UK.BrightContracts.Data
{
    public static class HorizontalAlignmentId
    {
		public const long Left = 1;
        public const long Center = 2;
        public const long Right = 3;
    }
}
