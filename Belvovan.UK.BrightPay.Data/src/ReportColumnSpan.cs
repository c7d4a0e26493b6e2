/*
 * Maps column indexes to span widths. An index never set reads as 1, meaning no merge.
 */
using System.Collections.Generic;

namespace Belvovan.UK.BrightPay.Data
{
	public sealed class ReportColumnSpan
	{
		public int this[int index]
		{
			get
			{
				return _values.ContainsKey(index) ? _values[index] : 1;
			}
			set
			{
				_values[index] = value;
			}
		}
		private readonly Dictionary<int, int> _values = new Dictionary<int, int>();
	}
}
