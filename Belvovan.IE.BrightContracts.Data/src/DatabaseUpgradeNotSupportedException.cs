/*
 * Signals that a database cannot be upgraded, carrying the existing and target version numbers as
 * public fields; no message is set.
 */
namespace Belvovan.IE.BrightContracts.Data
{
    using System;

    public class DatabaseUpgradeNotSupportedException : Exception
    {
        public int ExistingVersion;

        public int NewVersion;

        public DatabaseUpgradeNotSupportedException(int existingVersion, int newVersion)
        {
            ExistingVersion = existingVersion;
            NewVersion = newVersion;
        }
    }
}
