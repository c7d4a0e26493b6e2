using System.IO;

namespace Belvovan.BrightPay.Cloud.Client
{
    /// <summary>
    /// Text resources shipped inside the assembly (src/BrightPay/Cloud/Client/Resources).
    /// </summary>
    internal static class ClientResources
    {
        /// <summary>
        /// The SQL that creates a new local cloud database (cloud.db).
        /// </summary>
        internal static string CloudDbSchema
        {
            get { return GetText("CloudDbSchema.sql"); }
        }

        private static string GetText(string name)
        {
            using (var stream = typeof(ClientResources).Assembly.GetManifestResourceStream("Belvovan.BrightPay.Cloud.Client.Resources." + name))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
