using System;

namespace Belvovan.Windows.Versioning
{
    public class SkipEventArgs : EventArgs
    {
        public string VersionString { get; private set; }

        public SkipEventArgs(string versionString)
        {
            this.VersionString = versionString;
        }
    }
}
