/*
 * Attributes held both as a string and as a keyed dictionary.
 */
using System.Collections.Generic;

namespace Belvovan.Utilities
{
	public interface IWithAttributes
	{
		string Attributes { get; set; }

		Dictionary<string, object> AttributesDictionary { get; set; }
	}
}
