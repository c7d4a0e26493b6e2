using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace Belvovan.Utilities
{
	public static class FileUtilities
	{
		/// <summary>
		/// Characters Windows does not allow in a file name, kept fixed so names made here are
		/// valid wherever the file is later copied.
		/// </summary>
		private static readonly char[] InvalidFilenameCharacters = "<>:\"/\\|?*".ToCharArray().Concat(Enumerable.Range(0, 32).Select(e => (char) e)).ToArray();

		public static string FolderSeparator
		{
			get { return Path.DirectorySeparatorChar.ToString(); }
		}

		/// <summary>
		/// Each character not allowed in a file name is replaced; "Q1/Q2" with "-" gives "Q1-Q2".
		/// </summary>
		public static string RemoveInvalidFilenameCharacters(string filename, string replacement = "")
		{
			if (filename == null) return null;
			return string.Join(replacement ?? string.Empty, filename.Split(InvalidFilenameCharacters));
		}

		/// <summary>
		/// The path itself when no file or folder stands there; otherwise the first free
		/// "name (n).ext", counting from the number given.
		/// </summary>
		public static string GetSequentialPath(string path, int startNumber)
		{
			if (!File.Exists(path) && !Directory.Exists(path)) return path;
			var directory = Path.GetDirectoryName(path) ?? string.Empty;
			var name = Path.GetFileNameWithoutExtension(path);
			var extension = Path.GetExtension(path);
			for (var i = startNumber; ; i++)
			{
				var candidate = Path.Combine(directory, $"{name} ({i}){extension}");
				if (!File.Exists(candidate) && !Directory.Exists(candidate)) return candidate;
			}
		}

		/// <summary>
		/// Looks for the file again until the timeout (in milliseconds) has passed, for files on
		/// drives that answer slowly.
		/// </summary>
		public static bool Exists(string path, int millisecondsTimeout = 0)
		{
			if (string.IsNullOrEmpty(path)) return false;
			var end = DateTime.UtcNow.AddMilliseconds(millisecondsTimeout);
			while (true)
			{
				if (File.Exists(path)) return true;
				if (DateTime.UtcNow >= end) return false;
				Thread.Sleep(Math.Min(50, millisecondsTimeout));
			}
		}

		/// <summary>
		/// The nearest folder of the path that exists (the path itself or an ancestor), else the
		/// default.
		/// </summary>
		public static string CoerceDirectoryPath(string path, string defaultPath)
		{
			try
			{
				var directory = string.IsNullOrEmpty(path) ? null : new DirectoryInfo(path);
				while (directory != null)
				{
					if (directory.Exists) return directory.FullName;
					directory = directory.Parent;
				}
			}
			catch (ArgumentException)
			{
			}
			catch (NotSupportedException)
			{
			}
			return defaultPath;
		}

		/// <summary>
		/// Passes over empty lines, leaving the reader at the start of the next line with text.
		/// </summary>
		public static void SkipBlankLines(this StreamReader reader)
		{
			while (reader.Peek() == '\r' || reader.Peek() == '\n')
			{
				reader.Read();
			}
		}
	}
}
