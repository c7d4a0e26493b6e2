/*
 * Lets a type expose its department associations as a read-only sequence.
 */
using System.Collections.Generic;

namespace Belvovan.UK.BrightPay.Data
{
	public interface IHasDepartmentAssociations
	{
		IEnumerable<IDepartmentAssociation> IDepartmentAssociations { get; }
	}
}
