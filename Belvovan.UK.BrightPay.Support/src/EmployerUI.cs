/*
 * Declares an empty public class with no members.
 */
namespace Belvovan.UK.BrightPay.Support
{

	public class EmployerUI
	{
	}
}
