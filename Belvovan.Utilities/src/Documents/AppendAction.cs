/*
 * Flags for layout steps around an appended piece, starting at 1.
 */
using System;

namespace Belvovan.Utilities.Documents
{
	[Flags]
	internal enum AppendAction
	{
		None = 1,
		LineBreak = 2,
		IndentAfter = 4,
		OutdentBefore = 8
	}
}
