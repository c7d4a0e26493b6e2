/*
 * Numbered styles for showing an employee's name, in first-name-first or surname-first order, with
 * full names or initials, or a single name alone.
 */
namespace Belvovan.UK.BrightContracts.Data
{
	public enum EmployeeNameDisplayStyle : int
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
		Last = 12
	}
}
