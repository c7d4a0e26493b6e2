/*
 * Quote-encoding flags; both set gives 3, and none gives DoNotEncodeQuotes.
 */
using System;

namespace Belvovan.Utilities
{
	[Flags]
	public enum XmlEncodeOptions
	{
		DoNotEncodeQuotes = 0x00,
		EncodeDoubleQuotes = 0x01,
		EncodeSingleQuotes = 0x02
	}
}
