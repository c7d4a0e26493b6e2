/*
 * The employee fields that a filter can group or narrow employees by.
 */
namespace Belvovan.UK.BrightPay.Data
{
	public enum EmployeeFilter
	{
		Country,
		Department,
		Directorship,
		EmploymentDate,
		Gender,
		PeriodType,
		PaymentMethod,
		PensionScheme,
		MaritalStatus,
		NameInitial,
		SurnameInitial
	}
}
