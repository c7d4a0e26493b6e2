/*
 * Ways to sort employees, numbered from 1, so default 0 matches none.
 */
namespace Belvovan.UK.BrightPay.Data
{
	public enum EmployeeOrderingMethod
	{
		Name = 1,
		Surname,
		WorksNumber,
		NationalInsuranceNumber
	}
}
