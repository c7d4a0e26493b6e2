using System.Collections.Generic;
using System.Text;

namespace Belvovan.Utilities.WebServiceConsumer
{
	/// <summary>
	/// A client of one web service: its name, the requests made of it and a trace of the exchange.
	/// </summary>
	public class ApiClient
	{
		private readonly StringBuilder _trace = new StringBuilder();

		public string ServiceName { get; protected set; }

		public List<ApiRequest> Requests { get; } = new List<ApiRequest>();

		public string Trace
		{
			get { lock (_trace) return _trace.ToString(); }
		}

		public void TraceLine(string line)
		{
			lock (_trace) _trace.AppendLine(line);
		}
	}
}
