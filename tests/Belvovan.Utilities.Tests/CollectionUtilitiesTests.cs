using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Belvovan.Utilities.Tests
{
	public class CollectionUtilitiesTests
	{
		[Fact]
		public void DictionaryIsSerialisedAndReadBack()
		{
			var data = new Dictionary<string, object>
			{
				{ "Name", "O\"Neill" },
				{ "Count", 3 },
				{ "Ticks", 5000000000L },
				{ "Amount", 12.5m },
				{ "IsActive", true },
				{ "Date", new DateTime(2026, 4, 6, 9, 30, 0) },
				{ "Items", new List<object> { 1, "two" } },
				{ "Nested", new Dictionary<string, object> { { "Inner", 7 } } },
				{ "Nothing", null }
			};

			var text = data.Serialise(false);
			var result = CollectionUtilities.Deserialise(text);

			Assert.Equal("O\"Neill", result["Name"]);
			Assert.Equal(3, result["Count"]);
			Assert.Equal(5000000000L, result["Ticks"]);
			Assert.Equal(12.5m, result["Amount"]);
			Assert.Equal(true, result["IsActive"]);
			Assert.Equal(new DateTime(2026, 4, 6, 9, 30, 0), result["Date"]);
			Assert.Equal(new object[] { 1, "two" }, ((IList) result["Items"]).Cast<object>());
			Assert.Equal(7, ((Dictionary<string, object>) result["Nested"])["Inner"]);
			Assert.Null(result["Nothing"]);
		}

		[Fact]
		public void JavascriptOutputReadsBackAsJsonWithBackslashesAndLineBreaks()
		{
			var data = new Dictionary<string, object> { { "Folder", "C:\\Exports\\" }, { "Note", "Line 1\n\"Line 2\"" } };

			var result = Newtonsoft.Json.Linq.JObject.Parse(data.Serialise(true));

			Assert.Equal("C:\\Exports\\", (string)result["Folder"]);
			Assert.Equal("Line 1\n\"Line 2\"", (string)result["Note"]);
		}
	}
}
