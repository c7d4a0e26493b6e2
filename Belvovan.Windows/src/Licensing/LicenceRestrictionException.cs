using System;

namespace Belvovan.Windows.Licensing
{
    /// <summary>
    /// Thrown when an action is not allowed under the current licence.
    /// </summary>
    public class LicenceRestrictionException : Exception
    {
        public LicenceRestrictionException(string message)
            : base(message) { }

        public LicenceRestrictionException() { }

        /// <summary>
        /// Set when the user has already been told about the restriction, so no further message is
        /// needed.
        /// </summary>
        public bool IsHandled { get; set; }
    }
}
