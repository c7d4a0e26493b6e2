/*
 * Central JSON helpers for vendor requests and responses. Serialize and both Deserialize overloads
 * share one lazily built options object, so every payload follows the same naming, enum, date and
 * null rules. FormatJson uses separate indent-only options for display.
 */
using System;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.IO;

namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
	public static class JsonUtility
	{
		public static string FormatJson( string json )
		{
			try
			{
				var jsonElement = JsonSerializer.Deserialize<JsonElement>(json);
				return JsonSerializer.Serialize(jsonElement, formatJsonOptions);
			}
			catch
			{
				// Input that is not valid JSON comes back unchanged, so "not json" returns "not
				// json" and the formatter does not throw.
				return json;
			}
		}

		/// <summary>
		/// Gets JSON serialization options. Creates on demand.
		/// </summary>
		private static JsonSerializerOptions jsonSerializerOptions
		{
			get
			{
				if (_jsonSerializerOptions == null)
				{
					// Names match case-insensitively on read and null properties are left out on
					// write, so a PaymentCustomersRequest with no SearchTerm serializes as {}.
					_jsonSerializerOptions = new JsonSerializerOptions
					{
						PropertyNameCaseInsensitive = true,
						WriteIndented = true,
						DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
					};

					_jsonSerializerOptions.Converters.Add(new JsonStringEnumConverter());

					// Convert  dates the same way the .Net Framework does.
					_jsonSerializerOptions.Converters.Add(new JsonDateTimeConverterUsingDateTimeParse());
				}

				return _jsonSerializerOptions;
			}
		}

        /// <summary>
        /// The reusable JSON serializer options for formatting JSON strings
        /// </summary>
        private static JsonSerializerOptions formatJsonOptions = new JsonSerializerOptions
        {
            WriteIndented = true
        };

		private static JsonSerializerOptions _jsonSerializerOptions;

		public static string Serialize(Object obj)
		{
			return JsonSerializer.Serialize(obj, jsonSerializerOptions);
		}

		public static T Deserialize<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, jsonSerializerOptions);
		}

		public static T Deserialize<T>(JsonElement jsonElement)
		{
			var output = default(T);
			using (var adjustedStream = new MemoryStream())
			{
				var newOptions = new JsonWriterOptions
				{
					Indented = true
				};
				using(var newWriter = new Utf8JsonWriter(adjustedStream, newOptions ) )
				{
					jsonElement.WriteTo(newWriter);
					// Flush must come before ToArray because the writer buffers its bytes, and
					// without it the stream could be short or empty.
					newWriter.Flush();
					var jsonString = Encoding.UTF8.GetString(adjustedStream.ToArray());
					// Round-tripping through text lets the shared options apply to an element that
					// was parsed elsewhere.
					output = Deserialize<T>(jsonString);
				}
			}

			return output;
		}
    }
}
