/*
 * An entity carrying one settable decimal daily rate.
 */
using System;

namespace Belvovan.UK.BrightPay.Data
{
	public interface IEntityWithDailyRate : IEntity
	{
		Decimal DailyRate { get; set; }
	}
}
