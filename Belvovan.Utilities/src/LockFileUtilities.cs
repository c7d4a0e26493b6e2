using System.IO;

namespace Belvovan.Utilities
{
	public static class LockFileUtilities
	{
		/// <summary>
		/// Deletes the lock file kept beside a data file ("file.lock"), if there is one. A lock
		/// file that cannot be deleted is left.
		/// </summary>
		public static void DeleteLockFile(string filePath)
		{
			if (string.IsNullOrEmpty(filePath)) return;
			try
			{
				File.Delete(filePath + ".lock");
			}
			catch (IOException)
			{
			}
			catch (System.UnauthorizedAccessException)
			{
			}
		}
	}
}
