using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Belvovan.Utilities
{
	public static class JsonWriterExtensions
	{
		/// <summary>
		/// Writes a property with its value; dates follow the writer's DateFormatString.
		/// </summary>
		public static async Task WritePropertyNameAndValueAsync(this JsonWriter writer, string name, object value)
		{
			await writer.WritePropertyNameAsync(name);
			await writer.WriteValueAsync(value);
		}
	}
}
