/*
 * An entity exposing a read-only sequence of DailyRate items.
 */
using System.Collections.Generic;

namespace Belvovan.UK.BrightPay.Data
{
	public interface IEntityWithDailyRates : IEntity
	{
		IEnumerable<DailyRate> DailyRates { get; }
	}
}
