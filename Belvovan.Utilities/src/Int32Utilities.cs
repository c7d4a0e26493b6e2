namespace Belvovan.Utilities
{
	public static class Int32Utilities
	{
		private static readonly string[] Units = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten", "eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen" };
		private static readonly string[] Tens = { "", "", "twenty", "thirty", "forty", "fifty", "sixty", "seventy", "eighty", "ninety" };

		/// <summary>
		/// The number in words, British style: 121 gives "one hundred and twenty-one"; with
		/// isCapitalised the first letter is upper case.
		/// </summary>
		public static string ToWordString(this int number, bool isCapitalised = false)
		{
			var words = number < 0 ? "minus " + GetWords(-(long) number) : GetWords(number);
			return isCapitalised ? char.ToUpper(words[0]) + words.Substring(1) : words;
		}

		private static string GetWords(long number)
		{
			if (number < 20) return Units[number];
			if (number < 100) return Tens[number / 10] + (number % 10 > 0 ? "-" + Units[number % 10] : "");
			if (number < 1000) return Units[number / 100] + " hundred" + (number % 100 > 0 ? " and " + GetWords(number % 100) : "");
			foreach (var scale in new[] { new { Value = 1000000000L, Name = "billion" }, new { Value = 1000000L, Name = "million" }, new { Value = 1000L, Name = "thousand" } })
			{
				if (number >= scale.Value)
				{
					var rest = number % scale.Value;
					return GetWords(number / scale.Value) + " " + scale.Name + (rest == 0 ? "" : rest < 100 ? " and " + GetWords(rest) : " " + GetWords(rest));
				}
			}
			return number.ToString();
		}

		/// <summary>
		/// The smallest multiple of the factor that is not less than the number.
		/// </summary>
		public static int RoundUpToMultipleOf(this int number, int factor)
		{
			var remainder = number % factor;
			return remainder == 0 ? number : remainder > 0 ? number + factor - remainder : number - remainder;
		}
	}
}
