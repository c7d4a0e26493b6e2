/*
 * An entity exposing a read-only sequence of DailyRate records.
 */
using System.Collections.Generic;
using System.Data.Entity;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IEntityWithDailyRates : IEntity
    {
        IEnumerable<DailyRate> DailyRates { get; }
    }
}
