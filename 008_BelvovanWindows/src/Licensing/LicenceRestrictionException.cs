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
    }
}
