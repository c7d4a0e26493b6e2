using System;

namespace Belvovan.UK.BrightContracts.Data{public class DatabaseLockedException:Exception{public string LockedBy;public DatabaseLockedException(string lockedBy){LockedBy=lockedBy;}}}
