using System;

namespace Belvovan.IE.BrightContracts.Data
{
    /// <summary>
    /// Event arguments for when an employer file is imported from BrightPay.
    /// </summary>
    public class BrightPayImportEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the file path.
        /// </summary>
        /// <value>The file path.</value>
        public string FilePath { get; private set; }

        /// <summary>
        /// Gets the name of the employer.
        /// </summary>
        /// <value>The name of the employer.</value>
        public string Name { get; private set; }

        /// <summary>
        /// Initialises a new instance of the <see cref="BrightPayImportEventArgs" /> class.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="name">The name of the employer.</param>
        public BrightPayImportEventArgs(string filePath, string name)
        {
            // FilePath is the new data file created by the import, not the source file. Name is
            // the employer name read from the source.
            FilePath = filePath;
            Name = name;
        }
    }
}
