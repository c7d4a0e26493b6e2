/*
 * Converts between trees of Dictionary<string,object> and a JSON-like text in both directions.
 * Serialise walks a dictionary and writes each key in quotes. It hands each value, or each element
 * of an IList value, to AppendValue, which picks an encoding by the value's exact runtime type.
 * When forJavascript is false, numbers carry C#-style suffixes (u, l, ul, f, d, m), and ReadValue
 * uses them to rebuild the same numeric type. Deserialise is a recursive-descent parser: one
 * DeserialiseSettings object holds the input and a cursor that every reader moves forward, so each
 * reader must be called with the cursor at or before the start of its token.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

#endregion

namespace Belvovan.Utilities
{
    public static partial class CollectionUtilities
    {
        /// <summary>
        /// Keys are written in the dictionary's enumeration order, and only their double quotes are
        /// backslash-escaped. A null dictionary returns null, and an empty one returns "{}".
        /// Example with forJavascript false: {n = 7u, t = true} gives {"n":7u,"t":True}.
        /// </summary>
        public static string Serialise(this Dictionary<string,object> data, bool forJavascript = false)
        {
            if (data == null)
            {
                return null;
            }

            var sb = new StringBuilder();
            sb.Append('{');
            // The flag puts a comma before every pair except the first, so the output has no
            // leading or trailing comma.
            bool isFirstPair = true;

            foreach (KeyValuePair<string,object> pair in data)
            {
                if (isFirstPair)
                {
                    isFirstPair = false;
                }
                else
                {
                    sb.Append(',');
                }
                sb.Append("\"");
                sb.Append(pair.Key.Replace("\"", "\\\""));
                sb.Append("\":");
                // byte[] is tested before IList because arrays implement IList; without this order
                // a byte array would be written element by element instead of as null.
                if ((pair.Value == null) || (pair.Value.GetType() == typeof(byte[])))
                {
                    sb.Append("null");
                }
                else if (pair.Value is IList)
                {
                    sb.Append("[");
                    bool isFirstElement = true;
                    // Only this one level of list is expanded here. Each element goes through
                    // AppendValue's type rules, so dictionary elements are written as nested
                    // objects.
                    foreach (object value in ((IList) pair.Value))
                    {
                        if (isFirstElement)
                        {
                            isFirstElement = false;
                        }
                        else
                        {
                            sb.Append(',');
                        }
                        AppendValue( sb, value, forJavascript );
                    }
                    sb.Append("]");
                }
                else
                {
                    AppendValue( sb, pair.Value, forJavascript );
                }
            }

            sb.Append('}');
            return sb.ToString();
        }

        /// <summary>
        /// Not an extension method, unlike the single-dictionary overload. Each entry is written by
        /// that overload with the same forJavascript flag, so two dictionaries give
        /// "[{...},{...}]".
        /// </summary>
        public static string Serialise( List<Dictionary<string,object>> list, bool forJavascript = false)
        {
            if (list == null)
            {
                return null;
            }

            var sb = new StringBuilder();
            sb.Append('[');
            bool first = true;

            foreach (Dictionary<string,object> data in list)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    sb.Append(',');
                }
                sb.Append(Serialise(data, forJavascript));
            }

            sb.Append(']');
            return sb.ToString();
        }

        /// <summary>
        /// Unrecognised types fall through to null. Example: uint 7 is written as "7u" normally and
        /// as "7" for Javascript.
        /// </summary>
        private static void AppendValue(StringBuilder sb, object value, bool forJavascript)
        {
            if (value == null)
            {
                sb.Append("null");
                return;
            }

            Type valueType = value.GetType();

            if (valueType == typeof(string))
            {
                if (forJavascript)
                {
                    // Javascript output goes to JSON readers, so backslashes and control
                    // characters are escaped as well as quotes.
                    sb.Append(Newtonsoft.Json.JsonConvert.ToString((string)value));
                    return;
                }
                // Outside Javascript mode only double quotes are escaped, which matches what
                // ReadStringLiteral undoes.
                sb.Append('\"');
                sb.Append(((string)value).Replace("\"", "\\\""));
                sb.Append('\"');
            }
            else if (valueType == typeof(bool))
            {
                if (forJavascript)
                {
                    // bool.ToString gives "True" or "False", and lowercasing turns these into the
                    // literals Javascript expects.
                    sb.Append( value.ToString().ToLower() );
                }
                else
                {
                    // Appending the boxed bool writes "True" or "False".
                    sb.Append(value);
                }
                
            }
            else if (valueType == typeof(int))
            {
                // An int has no suffix, and ReadValue returns suffix-free integers as int whenever
                // they fit.
                sb.Append(value);
            }
            else if (valueType == typeof(uint))
            {
                sb.Append(value);
                if (!forJavascript)
                {
                    // Each suffix letter here matches a branch in ReadValue's integer path.
                    sb.Append("u");
                }
            }
            else if (valueType == typeof(long))
            {
                sb.Append(value);
                if (!forJavascript)
                {
                    // The "l" makes ReadValue return a long even when the number would fit in an
                    // int. For example, 5L is written as "5l" and read back as long 5.
                    sb.Append("l");
                }
            }
            else if (valueType == typeof(ulong))
            {
                sb.Append(value);
                if (!forJavascript)
                {
                    // ReadValue checks "ul" before "u", so this two-letter suffix comes back as
                    // ulong and not as uint.
                    sb.Append("ul");
                }
            }
            else if (valueType == typeof(float))
            {
                if (!forJavascript)
                {
                    // Appending the boxed value formats it with the current culture. A value
                    // without a fraction, such as 1f, is written as "1f" and read back through the
                    // integer path's 'f' branch.
                    sb.Append(value);
                    sb.Append("f");
                }
                else
                {
                    // JS does not accept 1E-05 as a float- we will just truncate it for now as this is probably only for UI visualisation
                    sb.Append( ((float)value).ToString("F01", CultureInfo.InvariantCulture) );
                }
            }
            else if (valueType == typeof(double))
            {
                if (!forJavascript)
                {
                    sb.Append(value);
                    sb.Append("d");
                }
                else
                {
                    // JS does not accept 1E-05 as a float- we will just truncate it for now as this is probably only for UI visualisation
                    sb.Append( ((double)value).ToString("F01", CultureInfo.InvariantCulture));
                }
            }
            else if (valueType == typeof(decimal))
            {
                if (!forJavascript)
                {
                    // With the m suffix the value comes back from ReadValue as decimal and not
                    // double.
                    sb.Append(value);
                    sb.Append("m");
                }
                else
                {
                    // JS does not accept 1E-05 as a float- we will just truncate it for now as this is probably only for UI visualisation
                    sb.Append( ((decimal)value).ToString("F02", CultureInfo.InvariantCulture));
                }
            }
            else if (valueType == typeof(DateTime))
            {
                // The "s" format writes yyyy-MM-ddTHH:mm:ss with no quotes, offset or fractional
                // seconds, which is the exact shape ReadValue's date pattern matches.
                sb.Append(((DateTime)value).ToString("s"));
            }
            else if (valueType == typeof(DateTime?))
            {
                sb.Append(((DateTime?)value).Value.ToString("s"));
            }
            else if (valueType.IsEnum)
            {
                // The enum is written as a plain integer, so it is read back as an int and not as
                // the enum type.
                sb.Append((int)value);
            }
            else if (valueType == typeof(Dictionary<string,object>))
            {
                // Nested dictionaries are written recursively with the same forJavascript flag.
                sb.Append(Serialise((Dictionary<string,object>)value, forJavascript));
            }
            else
            {
                sb.Append("null");
            }
            
        }

        /// <summary>
        /// Input that starts with '[' is parsed as a list and returned under the string.Empty key,
        /// so "[1,2]" becomes one entry holding a List&lt;object&gt; of int 1 and int 2. Null or
        /// empty input goes to the object parser, which indexes the string and throws.
        /// </summary>
        public static Dictionary<string,object> Deserialise(string s)
        {
            if (!string.IsNullOrEmpty(s) && (s[0] == '['))
            {
                return new Dictionary<string, object> {{string.Empty, DeserialiseList(s)}};
            }

            var settings = new DeserialiseSettings
                               {
                                   _string = s,
                                   _index = 0
                               };

            return ReadObjectSet(settings);
        }

        /// <summary>
        /// The input must start with '[', possibly after whitespace, or ReadLiteral throws.
        /// </summary>
        public static List<object> DeserialiseList(string s)
        {
            var settings = new DeserialiseSettings
            {
                _string = s,
                _index = 0
            };

            return ReadList(settings);
        }

        /// <summary>
        /// _index is the shared cursor, _key holds the last key read so error messages can name it,
        /// and _match is scratch space for ReadValue's regex matches.
        /// </summary>
        private class DeserialiseSettings
        {
            public string _string;
            public int _index;
            public string _key;
            public Match _match;
        }

        /// <summary>
        /// Consumes the opening brace and then loops until '}'. A comma is required between pairs,
        /// so a trailing comma fails when ReadKey looks for a quote. A repeated key overwrites the
        /// earlier value. Text after the closing brace is left unread.
        /// </summary>
        private static Dictionary<string,object> ReadObjectSet(DeserialiseSettings settings)
        {
            var data = new Dictionary<string, object>();

            ReadLiteral(settings, "{");
            bool first = true;

            while (true)
            {
                SkipWhiteSpace(settings);
                if (settings._string[settings._index] == '}')
                {
                    ReadLiteral(settings, "}");
                    break;
                }
                if (first)
                {
                    first = false;
                }
                else
                {
                    ReadLiteral(settings, ",");
                }

                settings._key = ReadKey(settings);
                ReadLiteral(settings, ":");
                data[settings._key] = ReadValue(settings);
            }

            return data;
        }

        private static void ReadLiteral(DeserialiseSettings settings, string literal)
        {
            SkipWhiteSpace(settings);
            // Substring throws if fewer characters remain than the literal needs, so a truncated
            // input fails here or on an index read.
            if (settings._string.Substring(settings._index, literal.Length) != literal)
            {
                throw new Exception("\'" + literal + "\' expected (Last key: " + settings._key + ").");
            }
            settings._index += literal.Length;
        }

        private static string ReadKey(DeserialiseSettings settings)
        {
            SkipWhiteSpace(settings);
            return ReadStringLiteral(settings);
        }

        /// <summary>
        /// The order of tests matters. The date pattern runs before the number patterns, because a
        /// timestamp would otherwise be read as the integer of its leading digits. The fractional
        /// pattern runs before the integer pattern, because the integer pattern would stop at the
        /// '.'.
        /// </summary>
        private static object ReadValue(DeserialiseSettings settings)
        {
            SkipWhiteSpace(settings);
            if (settings._string[settings._index] == '{')
            {
                return ReadObjectSet(settings);
            }
            if (settings._string[settings._index] == '[')
            {
                return ReadList(settings);
            }
            if (settings._string[settings._index] == '"')
            {
                return ReadStringLiteral(settings);
            }

            // Regex.Match with a start position searches from the cursor to the end of the string,
            // so the Index check keeps only a match that begins exactly at the cursor.
            settings._match = (new Regex(@"\d\d\d\d\-\d\d\-\d\dT\d\d\:\d\d:\d\d")).Match(settings._string, settings._index);
            if (settings._match.Index == settings._index)
            {
                settings._index += settings._match.Length;
                return DateTimeUtilities.UtcParseExact(settings._match.Value, "s");
            }

            // This pattern needs a fractional part. "1.5" gives double 1.5, "1.5f" gives float and
            // "1.5m" gives decimal, and each parse uses the current culture.
            settings._match = (new Regex(@"\-?\d+(\.\d+)")).Match(settings._string, settings._index);
            if (settings._match.Index == settings._index)
            {
                settings._index += settings._match.Length;
                // At the end of the input there is no suffix to inspect, so the value defaults to
                // double.
                if (settings._string.Length > settings._index)
                {
                    if ((settings._string[settings._index] == 'f') || (settings._string[settings._index] == 'F'))
                    {
                        settings._index++;
                        return float.Parse(settings._match.Value);
                    }
                    if ((settings._string[settings._index] == 'd') || (settings._string[settings._index] == 'D'))
                    {
                        settings._index++;
                        return double.Parse(settings._match.Value);
                    }
                    if ((settings._string[settings._index] == 'm') || (settings._string[settings._index] == 'M'))
                    {
                        settings._index++;
                        return decimal.Parse(settings._match.Value);
                    }
                    return double.Parse(settings._match.Value);
                }
                return double.Parse(settings._match.Value);
            }
            // Suffixes on integers are checked in this order: l, ul, u, f, d, m. Without a suffix
            // the value becomes an int if it fits, otherwise a long, so "3000000000" becomes a
            // long.
            settings._match = (new Regex(@"\-?\d+")).Match(settings._string, settings._index);
            if (settings._match.Index == settings._index)
            {
                settings._index += settings._match.Length;
                if (settings._string.Length > settings._index)
                {
                    if ((settings._string[settings._index] == 'l') || (settings._string[settings._index] == 'L'))
                    {
                        settings._index++;
                        return long.Parse(settings._match.Value);
                    }
                    // This bound check keeps the two-character Substring from throwing when only
                    // one character follows the number.
                    if (settings._string.Length > settings._index + 1)
                    {
                        // "ul" must be tested before 'u'. Otherwise a lone 'u' would return a uint
                        // and leave the 'l' unread for the next ReadLiteral to reject.
                        if ((settings._string.Substring(settings._index, 2) == "ul") || (settings._string.Substring(settings._index, 2) == "UL"))
                        {
                            settings._index += 2;
                            return ulong.Parse(settings._match.Value);
                        }
                    }

                    if ((settings._string[settings._index] == 'u') || (settings._string[settings._index] == 'U'))
                    {
                        settings._index++;
                        return uint.Parse(settings._match.Value);
                    }

                    if ((settings._string[settings._index] == 'f') || (settings._string[settings._index] == 'F'))
                    {
                        settings._index++;
                        return float.Parse(settings._match.Value);
                    }
                    if ((settings._string[settings._index] == 'd') || (settings._string[settings._index] == 'D'))
                    {
                        settings._index++;
                        return double.Parse(settings._match.Value);
                    }
                    if ((settings._string[settings._index] == 'm') || (settings._string[settings._index] == 'M'))
                    {
                        settings._index++;
                        return decimal.Parse(settings._match.Value);
                    }

                    // unadorned integer
                    if (int.TryParse( settings._match.Value, out var parsed))
                    {
                        return parsed;
                    }
                    return long.Parse(settings._match.Value);
                }
                // unadorned integer
                if (int.TryParse( settings._match.Value, out int result))
                {
                    return result;
                }
                return long.Parse(settings._match.Value);
            }
            // The keywords are tried only after every numeric pattern has failed to match at the
            // cursor.
            if (StringUtilities.StartsWith(settings._string, "true", settings._index, true))
            {
                settings._index += 4;
                return true;
            }
            if (StringUtilities.StartsWith(settings._string, "false", settings._index, true))
            {
                settings._index += 5;
                return false;
            }
            if (StringUtilities.StartsWith(settings._string, "null", settings._index, true))
            {
                settings._index += 4;
                return null;
            }
            // Any other token, such as an unquoted word, ends the parse with the last key in the
            // message.
            throw new Exception("Invalid value (Key: " + settings._key + ")");
        }

        /// <summary>
        /// Follows the same brace-and-comma loop as ReadObjectSet, except that elements are added
        /// in order and may be of mixed types.
        /// </summary>
        private static List<object> ReadList(DeserialiseSettings settings)
        {
            var list = new List<object>();

            ReadLiteral(settings, "[");
            bool first = true;

            while (true) {
                SkipWhiteSpace(settings);
                if (settings._string[settings._index] == ']')
                {
                    ReadLiteral(settings, "]");
                    break;
                }
                if (first)
                {
                    first = false;
                }
                else
                {
                    ReadLiteral(settings, ",");
                }
                list.Add(ReadValue(settings));
            }

            return list;
        }

        /// <summary>
        /// Scans for the first quote that is not preceded by a backslash, then unescapes only \"
        /// sequences, so other backslash sequences are kept as written. The cursor is set to the
        /// closing quote and then moved past it. An unterminated string runs off the end and
        /// throws.
        /// </summary>
        private static string ReadStringLiteral(DeserialiseSettings settings)
        {
            ReadLiteral(settings, "\"");
            int i;
            // i - 1 is always a valid index, because the opening quote has already been consumed,
            // so i starts at 1 or more.
            for (i = settings._index; (settings._string[i] != '\"') || ((settings._string[i] == '\"') && (settings._string[i - 1] == '\\')); i++) {}
            string literal = settings._string.Substring(settings._index, i - settings._index).Replace("\\\"", "\"");
            settings._index = i;
            ReadLiteral(settings, "\"");
            return literal;
        }

        private static void SkipWhiteSpace(DeserialiseSettings settings)
        {
            // Only space, tab, CR and LF are skipped. Indexing past the end throws, so the
            // caller's next token must exist.
            while ((settings._string[settings._index] == ' ') || (settings._string[settings._index] == '\t') || (settings._string[settings._index] == '\r') || (settings._string[settings._index] == '\n'))
            {
                settings._index++; 
            }
        }
    }
}
