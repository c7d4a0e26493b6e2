using System;

namespace Belvovan.UK.BrightContracts.Data{public class DatabaseUpgradeNotSupportedException:Exception{public int ExistingVersion;public int NewVersion;public DatabaseUpgradeNotSupportedException(int existingVersion,int newVersion){ExistingVersion=existingVersion;NewVersion=newVersion;}}}
