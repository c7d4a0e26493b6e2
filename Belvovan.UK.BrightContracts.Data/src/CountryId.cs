/*
 * Fixed numeric ids for the four UK nations and for places outside the UK, held as long values.
 */
namespace Belvovan.UK.BrightContracts.Data
{
    public static class CountryId
    {
		public const long England = 1;
        public const long NorthernIreland = 2;
        public const long Scotland = 3;
        public const long Wales = 4;
        public const long OutsideOfUk = 5;
    }
}
