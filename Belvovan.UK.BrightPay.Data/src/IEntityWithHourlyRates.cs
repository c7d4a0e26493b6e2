/*
 * An entity exposing a read-only sequence of HourlyRate items.
 */
using System.Collections.Generic;

namespace Belvovan.UK.BrightPay.Data
{
	public interface IEntityWithHourlyRates : IEntity
	{
		IEnumerable<HourlyRate> HourlyRates { get; }
	}
}
