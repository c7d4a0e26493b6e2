using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Belvovan.Utilities
{
	/// <summary>
	/// Keeps text in a file encrypted for the current user (Windows data protection), with extra
	/// entropy that must be given again to read it back.
	/// </summary>
	public static class ProtectedStorageUtilities
	{
		public static void SaveTextToProtectedFile(string path, string text, string entropy)
		{
			var bytes = ProtectedData.Protect(Encoding.UTF8.GetBytes(text ?? string.Empty), GetEntropy(entropy), DataProtectionScope.CurrentUser);
			File.WriteAllBytes(path, bytes);
		}

		public static string LoadTextFromProtectedFile(string path, string entropy)
		{
			var bytes = ProtectedData.Unprotect(File.ReadAllBytes(path), GetEntropy(entropy), DataProtectionScope.CurrentUser);
			return Encoding.UTF8.GetString(bytes);
		}

		private static byte[] GetEntropy(string entropy)
		{
			return string.IsNullOrEmpty(entropy) ? null : Encoding.UTF8.GetBytes(entropy);
		}
	}
}
