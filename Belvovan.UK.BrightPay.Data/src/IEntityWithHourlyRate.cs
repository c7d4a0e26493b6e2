/*
 * An entity carrying one settable decimal hourly rate.
 */
using System;

namespace Belvovan.UK.BrightPay.Data
{
	public interface IEntityWithHourlyRate : IEntity
	{
		Decimal HourlyRate { get; set; }
	}
}
