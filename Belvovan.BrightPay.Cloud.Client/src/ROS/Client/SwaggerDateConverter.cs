using Newtonsoft.Json.Converters;

namespace Belvovan.ROS.Client
{
    /// <summary>
    /// Reads and writes the API's date-only values ("yyyy-MM-dd").
    /// </summary>
    public class SwaggerDateConverter : IsoDateTimeConverter
    {
        public SwaggerDateConverter()
        {
            DateTimeFormat = "yyyy-MM-dd";
        }
    }
}
