/*
 * Ways to show an employee's name, or a number in its place.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public enum EmployeeNameDisplayStyle
    {
        FirstLast = 1,
        FirstInitialLast = 2,
        FirstMiddleLast = 3,
        FirstMiddleInitialLast = 4,
        FirstInitialMiddleInitialLast = 5,
        LastFirst = 6,
        LastFirstInitial = 7,
        LastFirstMiddle = 8,
        LastFirstMiddleInitial = 9,
        LastFirstInitialMiddleInitial = 10,
        First = 11,
        Last = 12,
        /// <summary>
        /// WorksNumber and PpsNumber sit apart at 100 and 200, outside the 1 to 12 range of the
        /// name styles.
        /// </summary>
        WorksNumber = 100,
        PpsNumber = 200
    }
}
