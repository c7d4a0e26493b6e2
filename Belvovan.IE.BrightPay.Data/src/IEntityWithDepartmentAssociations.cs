/*
 * An entity exposing its department associations as a read-only sequence.
 */
using System.Collections.Generic;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IEntityWithDepartmentAssociations : IEntity
    {
        IEnumerable<IDepartmentAssociation> DepartmentAssociations { get; }
    }
}
