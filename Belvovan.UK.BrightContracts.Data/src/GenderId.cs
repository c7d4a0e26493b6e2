/*
 * Numeric gender ids held as long constants, with a prefer-not-to-say option.
 */
namespace Belvovan.UK.BrightContracts.Data
{
    public static class GenderId
    {
		public const long Male = 1;
        public const long Female = 2;
        public const long PreferNot = 3;
    }
}
