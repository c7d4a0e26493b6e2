using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belvovan.Utilities
{
	public static class StringUtilities
	{
		private const string Base32Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

		/// <summary>
		/// Cuts the text to at most the given length; null stays null.
		/// </summary>
		public static string UpToLength(this string s, int length)
		{
			if (s == null || s.Length <= length) return s;
			return s.Substring(0, length);
		}

		/// <summary>
		/// Removes every match of the pattern; null stays null.
		/// </summary>
		public static string RemoveMatchingPattern(this string s, string pattern)
		{
			if (s == null) return null;
			return Regex.Replace(s, pattern, string.Empty);
		}

		/// <summary>
		/// With isPlural, an "s" is added ("y" after a consonant becomes "ies").
		/// </summary>
		public static string Pluralise(this string word, bool isPlural)
		{
			if (!isPlural || string.IsNullOrEmpty(word)) return word;
			if (word.EndsWith("y", StringComparison.OrdinalIgnoreCase) && word.Length > 1 && "aeiou".IndexOf(char.ToLower(word[word.Length - 2])) < 0)
			{
				return word.Substring(0, word.Length - 1) + (char.IsUpper(word[word.Length - 1]) ? "IES" : "ies");
			}
			if (word.EndsWith("s", StringComparison.OrdinalIgnoreCase) || word.EndsWith("x", StringComparison.OrdinalIgnoreCase) || word.EndsWith("ch", StringComparison.OrdinalIgnoreCase) || word.EndsWith("sh", StringComparison.OrdinalIgnoreCase))
			{
				return word + "es";
			}
			return word + "s";
		}

		/// <summary>
		/// The word with its count, plural unless the count is 1: ("employee", 3, true) gives
		/// "3 employees"; without the count only the word is returned.
		/// </summary>
		public static string Quantify(string word, int count, bool isCountIncluded = true)
		{
			var words = Pluralise(word, count != 1);
			return isCountIncluded ? count + " " + words : words;
		}

		/// <summary>
		/// string.Format with the invariant culture.
		/// </summary>
		public static string FormatInvariant(this string format, params object[] args)
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args);
		}

		public static string SubstringBefore(this string s, string value, StringComparison comparison = StringComparison.CurrentCulture)
		{
			if (s == null) return null;
			var index = s.IndexOf(value, comparison);
			return index < 0 ? s : s.Substring(0, index);
		}

		public static string SubstringAfter(this string s, string value, StringComparison comparison = StringComparison.CurrentCulture)
		{
			if (s == null) return null;
			var index = s.IndexOf(value, comparison);
			return index < 0 ? s : s.Substring(index + value.Length);
		}

		/// <summary>
		/// Whether the value stands in s at the index.
		/// </summary>
		public static bool StartsWith(string s, string value, int index, bool ignoreCase)
		{
			if (s == null || value == null || index < 0 || index + value.Length > s.Length) return false;
			return string.Compare(s, index, value, 0, value.Length, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0;
		}

		/// <summary>
		/// With isWholeMatch the pattern must match the whole text.
		/// </summary>
		public static bool IsMatch(string s, string pattern, bool isWholeMatch, RegexOptions options)
		{
			if (s == null) return false;
			return Regex.IsMatch(s, isWholeMatch ? "^(?:" + pattern + ")$" : pattern, options);
		}

		/// <summary>
		/// Encodes text for XML content or attributes; quotes are encoded as the options say.
		/// </summary>
		public static string ToXmlString(this string s, XmlEncodeOptions options = XmlEncodeOptions.EncodeDoubleQuotes | XmlEncodeOptions.EncodeSingleQuotes)
		{
			if (string.IsNullOrEmpty(s)) return s;
			var sb = new StringBuilder(s.Length);
			foreach (var c in s)
			{
				switch (c)
				{
					case '&':
						sb.Append("&amp;");
						break;
					case '<':
						sb.Append("&lt;");
						break;
					case '>':
						sb.Append("&gt;");
						break;
					case '"':
						sb.Append((options & XmlEncodeOptions.EncodeDoubleQuotes) != 0 ? "&quot;" : "\"");
						break;
					case '\'':
						sb.Append((options & XmlEncodeOptions.EncodeSingleQuotes) != 0 ? "&apos;" : "'");
						break;
					default:
						sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}

		public static string ToFormattedXml(this string xml)
		{
			if (string.IsNullOrEmpty(xml)) return xml;
			var xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(xml);
			var sb = new StringBuilder();
			using (var writer = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = xmlDocument.FirstChild is not XmlDeclaration }))
			{
				xmlDocument.Save(writer);
			}
			return sb.ToString();
		}

		public static string ToFormattedJson(this string json)
		{
			if (string.IsNullOrEmpty(json)) return json;
			return JToken.Parse(json).ToString(Newtonsoft.Json.Formatting.Indented);
		}

		/// <summary>
		/// The text without tags, entities decoded and trimmed.
		/// </summary>
		public static string TrimHtml(this string html)
		{
			if (html == null) return null;
			return System.Net.WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", string.Empty)).Trim();
		}

		/// <summary>
		/// Each word starts upper case and goes on lower case, also after a hyphen or apostrophe:
		/// "o'NEILL-SMITH" gives "O'Neill-Smith".
		/// </summary>
		public static string ToNameCase(this string s)
		{
			if (string.IsNullOrEmpty(s)) return s;
			var chars = s.ToLower().ToCharArray();
			var isStart = true;
			for (var i = 0; i < chars.Length; i++)
			{
				if (char.IsLetter(chars[i]))
				{
					if (isStart) chars[i] = char.ToUpper(chars[i]);
					isStart = false;
				}
				else
				{
					isStart = char.IsWhiteSpace(chars[i]) || chars[i] == '-' || chars[i] == '\'' || chars[i] == '.';
				}
			}
			return new string(chars);
		}

		public static string NullIfEmpty(this string s)
		{
			return string.IsNullOrEmpty(s) ? null : s;
		}

		public static string ToBase32String(this string s)
		{
			return s == null ? null : Encoding.UTF8.GetBytes(s).ToBase32String();
		}

		/// <summary>
		/// RFC 4648 base 32 without padding.
		/// </summary>
		public static string ToBase32String(this byte[] bytes)
		{
			if (bytes == null) return null;
			var sb = new StringBuilder((bytes.Length * 8 + 4) / 5);
			int buffer = 0, bits = 0;
			foreach (var b in bytes)
			{
				buffer = (buffer << 8) | b;
				bits += 8;
				while (bits >= 5)
				{
					sb.Append(Base32Alphabet[(buffer >> (bits - 5)) & 31]);
					bits -= 5;
				}
			}
			if (bits > 0) sb.Append(Base32Alphabet[(buffer << (5 - bits)) & 31]);
			return sb.ToString();
		}
	}
}
