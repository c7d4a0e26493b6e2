/*
 * An entity that reports whether it is offered to employees and to subcontractors.
 */
using System;

namespace Belvovan.UK.BrightPay.Data
{
    public interface IIsAvailableToPayees : IEntity
    {
        Boolean IsAvailableToEmployees { get; }
        Boolean IsAvailableToSubcontractors { get; }
    }
}
