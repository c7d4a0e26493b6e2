namespace Belvovan.Utilities
{
	public static class CsvUtilities
	{
		/// <summary>
		/// A value for one CSV field. Quotes inside are doubled; the value is put in quotes when
		/// asked, or when it holds a comma, quote or line break.
		/// </summary>
		public static string Escape(string value, bool isQuoted)
		{
			value = value ?? string.Empty;
			if (isQuoted || value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
			{
				return "\"" + value.Replace("\"", "\"\"") + "\"";
			}
			return value;
		}
	}
}
