namespace Belvovan.UK.BrightContracts.Data
{
	/// <summary>
	/// Two ways to sort employees: by name or by surname.
	/// </summary>
	public enum EmployeeOrderingMethod : int
	{
		Name = 1,
		Surname = 2
	}
}
