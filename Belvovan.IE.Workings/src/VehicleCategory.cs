/*
 * Categories that a vehicle benefit reports through its Category property.
 */
namespace Belvovan.IE.Workings
{
	public enum VehicleCategory
	{
		A1,
		A,
		B,
		C,
		D,
		E
	}
}
