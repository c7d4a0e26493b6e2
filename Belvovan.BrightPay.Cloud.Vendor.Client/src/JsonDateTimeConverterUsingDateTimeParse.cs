using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
	/// <summary>
	/// Reads dates with DateTime.Parse, so any text the .Net Framework reads as a date is accepted,
	/// not only ISO 8601. Dates are written in ISO 8601, which DateTime.Parse reads back.
	/// </summary>
	public class JsonDateTimeConverterUsingDateTimeParse : JsonConverter<DateTime>
	{
		public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
		{
			return DateTime.Parse(reader.GetString() ?? string.Empty);
		}

		public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
		{
			writer.WriteStringValue(value);
		}
	}
}
