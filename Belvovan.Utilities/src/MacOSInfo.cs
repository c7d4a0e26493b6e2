namespace Belvovan.Utilities {
    /// <summary>
    /// This is a simple, hacky way of allowing 'Utilities' to be aware of certain things.
    /// </summary>
    public static class MacOSInfo {
        /// <summary>
        /// Settable from outside so this library can read the folder path without depending on
        /// platform code; it stays null until something assigns it.
        /// </summary>
        public static string ApplicationSupportFolder { get; set; }
    }
}
