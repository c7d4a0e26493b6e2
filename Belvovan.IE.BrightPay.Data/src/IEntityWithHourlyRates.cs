/*
 * An entity exposing a read-only sequence of HourlyRate records.
 */
using System.Collections.Generic;
using System.Data.Entity;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IEntityWithHourlyRates : IEntity
    {
        IEnumerable<HourlyRate> HourlyRates { get; }
    }
}
