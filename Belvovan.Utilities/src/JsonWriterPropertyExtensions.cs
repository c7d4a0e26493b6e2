using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Belvovan.Utilities
{
	public static class JsonWriterPropertyExtensions
	{
		/// <summary>
		/// Writes a property name and starts an object as its value.
		/// </summary>
		public static async Task WriteStartObjectAsync(this JsonWriter writer, string name)
		{
			await writer.WritePropertyNameAsync(name);
			await writer.WriteStartObjectAsync();
		}

		/// <summary>
		/// Writes a property name and starts an array as its value.
		/// </summary>
		public static async Task WriteStartArrayAsync(this JsonWriter writer, string name)
		{
			await writer.WritePropertyNameAsync(name);
			await writer.WriteStartArrayAsync();
		}
	}
}
