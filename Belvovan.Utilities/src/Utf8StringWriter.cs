using System.IO;
using System.Text;

namespace Belvovan.Utilities
{
	/// <summary>
	/// A StringWriter that reports UTF-8 as its encoding, so an XML declaration written through it
	/// says encoding="utf-8" rather than utf-16.
	/// </summary>
	public class Utf8StringWriter : StringWriter
	{
		public override Encoding Encoding => Encoding.UTF8;
	}
}
