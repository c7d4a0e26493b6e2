using System.Runtime.CompilerServices;


namespace Belvovan.UK.BrightPay.OSX.Support
{
	// this class presumes your app has knowledge of what 
	// functions are safe to attempt to re-try, including
	// tear-down and setup for before doing so
	public enum UnhandledExceptionState {

		// conclusion states
		Continue = 0,
		/// <summary>
		/// Values follow on from Continue = 0 in order, so inserting a member renumbers every later
		/// one.
		/// </summary>
		RetryLimitExceeded,

		// SQLite.NET3 Lib error states
		SQLiteDiagnostic,
		SQLiteFileAccessError,
		IOErrorDiskFull,
		SQLiteCorrupt

	}
}
