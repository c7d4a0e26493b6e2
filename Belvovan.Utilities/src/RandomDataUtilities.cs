using System;
using System.IO;
using System.Linq;

namespace Belvovan.Utilities
{
	/// <summary>
	/// Made-up but well-formed data for filling in forms while trying the program out. The HMRC
	/// references carry valid check characters.
	/// </summary>
	public static class RandomDataUtilities
	{
		private static readonly Random Random = new Random();

		private static readonly string[] CompanyNameFirstWords = { "Ashford", "Beacon", "Bramble", "Castle", "Cedar", "Harbour", "Kingsley", "Meadow", "Northgate", "Oakfield", "Riverside", "Summit", "Thornbury", "Westbrook" };
		private static readonly string[] CompanyNameSecondWords = { "Building", "Catering", "Consulting", "Engineering", "Foods", "Haulage", "Joinery", "Logistics", "Motors", "Print", "Retail", "Software" };
		private static readonly string[] CompanyNameSuffixes = { "Ltd", "Limited", "& Co", "Services Ltd", "Group Ltd" };
		private static readonly string[] DepartmentNames = { "Accounts", "Administration", "Customer Service", "Distribution", "Finance", "Human Resources", "IT", "Maintenance", "Marketing", "Production", "Purchasing", "Sales", "Warehouse" };
		private static readonly string[] StreetNames = { "Church", "Station", "Victoria", "Park", "Mill", "Queen", "King", "Chapel", "Albert", "Meadow", "High", "School" };
		private static readonly string[] StreetTypes = { "Road", "Street", "Lane", "Avenue", "Close", "Way", "Drive" };

		/// <summary>From the minimum up to, not including, the maximum.</summary>
		public static int GetRandomInt32(int minValue, int maxValue)
		{
			lock (Random)
			{
				return Random.Next(minValue, maxValue);
			}
		}

		public static char GetRandomLetter()
		{
			return (char) ('A' + GetRandomInt32(0, 26));
		}

		public static string GetRandomCompanyName()
		{
			return $"{Pick(CompanyNameFirstWords)} {Pick(CompanyNameSecondWords)} {Pick(CompanyNameSuffixes)}";
		}

		public static string GetRandomDepartmentName()
		{
			return Pick(DepartmentNames);
		}

		public static string GetRandomUkStreetAddress()
		{
			return $"{GetRandomInt32(1, 200)} {Pick(StreetNames)} {Pick(StreetTypes)}";
		}

		/// <summary>Three digits from 001 to 999.</summary>
		public static string GetRandomUkEmployerPayeOfficeNumber()
		{
			return GetRandomInt32(1, 1000).ToString("000");
		}

		/// <summary>Two letters and five digits, such as "AB12345".</summary>
		public static string GetRandomUkEmployerPayeReferenceNumber()
		{
			return $"{GetRandomLetter()}{GetRandomLetter()}{GetRandomInt32(0, 100000):00000}";
		}

		/// <summary>Eight digits.</summary>
		public static string GetRandomUkCompanyRegistrationNumber()
		{
			return GetRandomInt32(0, 100000000).ToString("00000000");
		}

		/// <summary>
		/// Ten digits whose first is the check digit of the other nine (weights 6, 7, 8, 9, 10, 5,
		/// 4, 3, 2, remainder of 11 looked up in 2, 1, 9, 8, 7, 6, 5, 4, 3, 2, 1).
		/// </summary>
		public static string GetRandomUkUniqueTaxReference()
		{
			var digits = Enumerable.Range(0, 9).Select(e => GetRandomInt32(0, 10)).ToArray();
			var sum = new[] { 6, 7, 8, 9, 10, 5, 4, 3, 2 }.Select((e, i) => digits[i] * e).Sum();
			return new[] { 2, 1, 9, 8, 7, 6, 5, 4, 3, 2, 1 }[sum % 11] + string.Concat(digits);
		}

		/// <summary>
		/// Office digits, "P", the check letter, then eight digits: weights 11 down to 1 over the
		/// reversed office digits and the eight digits, plus 576, remainder of 23 looked up in
		/// "ABCDEFGHXJKLMNYPQRSTZVW".
		/// </summary>
		public static string GetRandomUkAccountsOfficeReference()
		{
			var office = GetRandomInt32(1, 1000).ToString("000");
			var digits = GetRandomInt32(0, 100000000).ToString("00000000");
			var values = office.Reverse().Concat(digits).Select(e => e - '0').ToList();
			var multiplier = 11;
			var check = "ABCDEFGHXJKLMNYPQRSTZVW"[(values.Sum(e => e * multiplier--) + 576) % 23];
			return $"{office}P{check}{digits}";
		}

		/// <summary>
		/// A line from the text resource of that name, shipped in this assembly.
		/// </summary>
		public static string GetRandomLineInResourceFile(string name)
		{
			using (var stream = typeof(RandomDataUtilities).Assembly.GetManifestResourceStream("Belvovan.Utilities.Resources." + name + ".txt"))
			{
				if (stream == null)
				{
					throw new ArgumentException($"There is no resource '{name}'.", nameof(name));
				}
				using (var reader = new StreamReader(stream))
				{
					var lines = reader.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
					return Pick(lines);
				}
			}
		}

		private static string Pick(string[] values)
		{
			return values[GetRandomInt32(0, values.Length)];
		}
	}
}
