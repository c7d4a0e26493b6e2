/*
 * Ways to display an employee name; FirstLast to Last run from 1 to 12, while WorksNumber is 100
 * and NationalInsuranceNumber 200.
 */
namespace Belvovan.UK.BrightPay.Data
{
	public enum EmployeeNameDisplayStyle
	{
		FirstLast = 1, FirstInitialLast, FirstMiddleLast, FirstMiddleInitialLast, FirstInitialMiddleInitialLast,
		LastFirst, LastFirstInitial, LastFirstMiddle, LastFirstMiddleInitial, LastFirstInitialMiddleInitial,
		First, Last,
		WorksNumber = 100, NationalInsuranceNumber = 200
	}
}
