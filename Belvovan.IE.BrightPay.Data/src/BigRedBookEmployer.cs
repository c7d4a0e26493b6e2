namespace Belvovan.IE.BrightPay.Data {
    /// <summary>
    /// One employer found by a scan: the company name read from an Account table and the folder
    /// holding that database.
    /// </summary>
    public class BigRedBookEmployer {

        #region Properties
        public string Name { get; set; }
        /// <summary>
        /// Folder used as the OLE DB data source when this employer is imported.
        /// </summary>
        public string Path { get; set; }
        #endregion

        #region Constructors
        public BigRedBookEmployer(string name, string path) {
            Name = name;
            Path = path;
        }
        #endregion

    }
}
