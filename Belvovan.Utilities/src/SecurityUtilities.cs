using System;
using System.Security.Cryptography;

namespace Belvovan.Utilities
{
	public static class SecurityUtilities
	{
		private const string HashPrefix = "$MYHASH$V1$";

		public static string Xor(string value, string key)
		{
			return Xor(value, key, 0);
		}

		/// <summary>
		/// Each char is XORed with a key char that cycles from a seed-dependent start. Running it
		/// again with the same key and seed restores the input. A null or empty value is returned
		/// unchanged. (The same cypher as VendorServiceClient.Xor.)
		/// </summary>
		public static string Xor(string value, string key, int seed)
		{
			if (string.IsNullOrEmpty(value)) return value;

			var valueChars = value.ToCharArray();
			int position = (seed == 0) ? 0 : (key.Length + seed) % valueChars.Length;
			if (position >= key.Length) position = position % key.Length;
			for (int i = 0; i < valueChars.Length; i++)
			{
				valueChars[i] = (char)(valueChars[i] ^ key[position]);
				position = (position + 1) % key.Length;
			}

			return new string(valueChars);
		}

		/// <summary>
		/// A hash of the password in the form Verify checks: a new random salt and 10000 iterations.
		/// </summary>
		public static string Hash(string password)
		{
			var bytes = new byte[36];
			using (var random = RandomNumberGenerator.Create()) random.GetBytes(bytes, 0, 16);
			var salt = new byte[16];
			Array.Copy(bytes, 0, salt, 0, 16);
			using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, 10000))
			{
				Array.Copy(pbkdf2.GetBytes(20), 0, bytes, 16, 20);
			}
			return HashPrefix + "10000$" + Convert.ToBase64String(bytes);
		}

		/// <summary>
		/// Checks a password against a hash of the form "$MYHASH$V1$iterations$base64", where the
		/// base64 holds a 16-byte salt and then the PBKDF2 (HMAC-SHA1) key of 20 bytes. A hash in
		/// any other form never verifies.
		/// </summary>
		public static bool Verify(string password, string hash)
		{
			if (password == null || string.IsNullOrEmpty(hash) || !hash.StartsWith(HashPrefix, StringComparison.Ordinal)) return false;
			var parts = hash.Substring(HashPrefix.Length).Split('$');
			int iterations;
			if (parts.Length != 2 || !int.TryParse(parts[0], out iterations) || iterations <= 0) return false;
			byte[] bytes;
			try
			{
				bytes = Convert.FromBase64String(parts[1]);
			}
			catch (FormatException)
			{
				return false;
			}
			if (bytes.Length != 36) return false;
			var salt = new byte[16];
			Array.Copy(bytes, 0, salt, 0, 16);
			byte[] key;
			using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, iterations))
			{
				key = pbkdf2.GetBytes(20);
			}
			var difference = 0;
			for (var i = 0; i < 20; i++) difference |= key[i] ^ bytes[16 + i];
			return difference == 0;
		}
	}
}
