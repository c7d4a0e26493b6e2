/*
 * An entity whose Guid is held as a settable string, not a System.Guid.
 */
using System;

namespace Belvovan.UK.BrightPay.Data
{
	public interface IEntityWithGuid
	{
		string Guid { get; set; }
	}
}
