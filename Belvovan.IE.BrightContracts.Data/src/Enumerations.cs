/*
 * Declares fixed option values: enums for how employee names are displayed and ordered and for
 * replacing payslip employee details, plus groups of integer constants for gender, header or
 * footer visibility, horizontal alignment and section numbering styles.
 */
namespace Belvovan.IE.BrightContracts.Data
{

    /// <summary>
    /// The explicit numbers do not follow the listed order, so First is 11 and Last is 12; change a
    /// value only if every stored or compared number changes with it.
    /// </summary>
    public enum EmployeeNameDisplayStyle
    {

        First = 11,
        FirstInitialLast = 2,
        FirstLast = 1,
        FirstMiddleInitialLast = 4,
        FirstMiddleLast = 3,
        FirstInitialMiddleInitialLast = 5,
        Last = 12,
        LastFirst = 6,
        LastFirstInitial = 7,
        LastFirstMiddle = 8,
        LastFirstMiddleInitial = 9,
        LastFirstInitialMiddleInitial = 10

    }

    public enum EmployeeOrderingMethod
    {
        Name = 1,
        Surname = 2
    }

    public static class GenderId
    {
        public const int Male = 1;
        public const int Female = 2;
    }

    public static class HeaderOrFooterVisibilityId
    {
        public const int AllPages = 1;
        public const int EvenPages = 2;
        public const int OddPages = 3;
    }

    public static class HorizontalAlignmentId
    {
        public const int Left = 1;
        public const int Center = 2;
        public const int Right = 3;
    }

    /// <summary>
    /// With no explicit numbers, the members take 0, 1 and 2 in the order listed, so reordering
    /// them changes their values.
    /// </summary>
    public enum OpenPayslipEmployeeDetailsOptions
    {

        ReplaceAlways,
        ReplaceIfNotScheduled,
        DoNotReplace

    }

    public static class SectionNumberingStyleId
    {
        public const int None = 1;
        public const int Integers = 2;
        public const int RomanNumerals = 3;
        public const int Letters = 4;
    }

}
