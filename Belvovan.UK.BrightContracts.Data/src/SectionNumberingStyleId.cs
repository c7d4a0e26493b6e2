/*
 * Ids for how sections are numbered: not at all, with integers, with Roman numerals or with
 * letters.
 */
namespace Belvovan.UK.BrightContracts.Data
{
    public static class SectionNumberingStyleId
    {
        public const long None = 1;
        public const long Integers = 2;
        public const long RomanNumerals = 3;
        public const long Letters = 4;
    }
}
