/*
 * A plain value type holding one tax band's lower and upper limits and its rate, with no checks
 * relating them to each other.
 */
using System.Collections.Concurrent;
using System.Data.SQLite;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Windows;

namespace Belvovan.UK.BrightPay.Data {
	public struct TaxBand {
		public decimal LowerLimit { get; set; }

		public decimal UpperLimit { get; set; }

		public decimal Rate { get; set; }
	}
}
