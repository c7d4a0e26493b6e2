namespace Belvovan.BrightPay.Cloud.Client.Async
{
    /// <summary>
    /// Representation of a BrightPay Cloud user database
    /// </summary>
    public class BackupSet
    {
        /// <summary>
        /// Gets or sets the file name of the database
        /// </summary>
        public string Name { get; set; }

		public BackupSet(string name)
        {
            // The name is stored as given, with no check for null or empty.
            Name = name;
        }
    }
}
