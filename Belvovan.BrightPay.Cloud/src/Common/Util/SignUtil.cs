/*
 * Signs outgoing HttpWebRequests with an HMAC-SHA256 signature and computes SHA-256, HMAC, MD5,
 * tree-hash and date strings. SignRequest adds identifying headers, builds a canonical string with
 * GetCanonicalRequest, then signs it through GetSignatureString, GetSignatureBytes and
 * GetHexCodeString. ComputeTreeHash splits a buffer into 1 MiB chunks with GetChunkSHA256Hashes,
 * which also produces a whole-buffer hash in the same pass. ComputeSHA256TreeHash then folds the
 * chunk hashes pairwise into a single root. The methods are static and share no state beyond the
 * chunk-size constant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using Belvovan.BrightPay.Cloud.Common;
using Belvovan.BrightPay.Cloud.Common.Services;

namespace Belvovan.BrightPay.Cloud.Common.Util
{
    public class SignUtil
        {

        /// <summary>
        /// Chunk size for tree hashing: 1024 * 1024 bytes.
        /// </summary>
        const int ONE_MB = 1048576;

        /// <summary>
        /// Builds the canonical string: method line, path line, an empty line, then one lowercase
        /// "name:value" line per header, ordered by the original header name with the default
        /// string comparer. The same lowercase names, joined by semicolons, are returned in
        /// sHeaders. With no sIncludeHeaders every header is used; otherwise names are matched
        /// case-insensitively under the current culture.
        /// </summary>
        public static string GetCanonicalRequest(HttpWebRequest httpRequest, out string sHeaders, params string[] sIncludeHeaders)
            {
            List<string> Keys = null;
            StringBuilder sb = new StringBuilder();
            StringBuilder sbh = new StringBuilder();
            bool ok = false;

            Dictionary<string, string> headerList = new Dictionary<string, string>();
            foreach (string k in httpRequest.Headers.AllKeys)
                {
                ok = false;
                if (sIncludeHeaders.Length > 0)
                    {
                    // Only include certain headers
                    if (sIncludeHeaders.Contains<string>(k, StringComparer.Create(System.Globalization.CultureInfo.CurrentCulture, true)))
                        {
                        ok = true;
                        }
                    }
                else
                    {
                    // Include all headers
                    ok = true;
                    }
                if (ok)
                    {

                    // Dictionary.Add throws ArgumentException if the key is already present.
                    headerList.Add(k, httpRequest.Headers[k]);
                    }
                }
            if (httpRequest.ContentLength > 0)
                {
                // The length is taken from the request's ContentLength property and added only
                // when it is positive.
                headerList.Add("content-length", httpRequest.ContentLength.ToString());
                }


            // Host comes from the request's Host property, and only when no key exactly equal to
            // "host" was collected.
            if (!headerList.ContainsKey("host"))
                {
                if (!String.IsNullOrEmpty(httpRequest.Host))
                    {
                    headerList.Add("host", httpRequest.Host);
                    }
                }

            // Sorting happens before lowercasing, so the order follows the headers' original
            // spelling.
            Keys = headerList.Keys.OrderBy(k => k).ToList<string>();

            sb.Append(httpRequest.Method).Append("\n");
            sb.Append(httpRequest.RequestUri.LocalPath).Append("\n");
            sb.Append("\n");
            foreach (string k in Keys)
                {
                // Header values are written as stored, with no trimming or escaping.
                sb.Append(String.Format("{0}:{1}", k.ToLower(), headerList[k])).Append("\n");
                sbh.Append(k.ToLower()).Append(";");

                }
            // Drops the trailing separator, e.g. "bp-key-id;host;" becomes "bp-key-id;host".
            sHeaders = sbh.ToString().TrimEnd(new[] { ';' });
            return sb.ToString();
            }

        /// <summary>
        /// If the request already carries bp-authorization, that value is returned without
        /// re-signing, so repeat calls do not add duplicate headers.
        /// </summary>
        public static string SignRequest(HttpWebRequest httpRequest, string sKeyID, byte[] yKey)
            {
            string sSignature = string.Empty;
            string sCanonicalRequest = string.Empty;
            string sHeaders = string.Empty;
            if (httpRequest.Headers.GetValues("bp-authorization") == null)
                {
                // The key id, request id and timestamp are added before canonicalizing so they are
                // part of the signed content.
                httpRequest.Headers.Add("bp-key-id", sKeyID);
                httpRequest.Headers.Add("bp-request-id", Guid.NewGuid().ToString());
                httpRequest.Headers.Add("bp-request-timestamp", GetISO8601Date(DateTime.UtcNow));
                sCanonicalRequest = GetCanonicalRequest(httpRequest, out sHeaders);
                sSignature = GetSignatureString(sCanonicalRequest, yKey);
                // bp-authorization and bp-signed-headers are added after canonicalizing, so they
                // are not covered by the signature.
                httpRequest.Headers.Add("bp-authorization", sSignature);
                httpRequest.Headers.Add("bp-signed-headers", sHeaders);
                }
            else
                {
                sSignature = httpRequest.Headers.Get("bp-authorization");
                }

            return sSignature;
            }

        public static string GetSignatureString(string data, string key)
            {
            // The key text is turned into bytes by TextService, then handled exactly like the
            // byte[] overload.
            byte[] yKey = TextService.GetBytes(key);
            return GetHexCodeString(GetSignatureBytes(data, yKey));
            }

        public static string GetSignatureString(string data, byte[] key)
            {
            return GetHexCodeString(GetSignatureBytes(data, key));
            }

        /// <summary>
        /// Same HMAC bytes as the hex overloads, encoded as Base64 instead.
        /// </summary>
        public static string GetSignatureStringBase64(string data, byte[] key)
            {
            return Convert.ToBase64String(GetSignatureBytes(data, key));
            }


        /// <summary>
        /// HMAC-SHA256 of the data, whose bytes come from TextService.GetBytes; HmacSHA256 below
        /// does the same computation with UTF-8 bytes.
        /// </summary>
        public static byte[] GetSignatureBytes(string data, byte[] key)
            {
            string sHashAlgorithm = "HmacSHA256";
            var hashAlgorithm = System.Security.Cryptography.KeyedHashAlgorithm.Create(sHashAlgorithm);
            hashAlgorithm.Key = key;
            return hashAlgorithm.ComputeHash(TextService.GetBytes(data));
            }

        public static void ComputeTreeHash(byte[] buffer, int length, out string sTreeHash, out string sLinearHash)
            {

            byte[] yTreeHash = null,
                yLinearHash = null;

            sTreeHash = String.Empty;
            sLinearHash = String.Empty;

            ComputeSHA256TreeHash(buffer, length, out yTreeHash, out yLinearHash);
            // Lowercase hex with the dashes from BitConverter removed.
            sTreeHash = BitConverter.ToString(yTreeHash).ToLower().Replace("-", "");
            sLinearHash = BitConverter.ToString(yLinearHash).ToLower().Replace("-", "");
            }


        public static void ComputeSHA256TreeHash(byte[] buffer, int length, out byte[] yTreeHash, out byte[] yLinearHash)
            {
            byte[][] chunkSHA256Hashes = GetChunkSHA256Hashes(buffer, length, out yLinearHash);
            yTreeHash = ComputeSHA256TreeHash(chunkSHA256Hashes);
            }


        /// <summary>
        /// Returns one SHA-256 per chunk and, through yLinearHash, the SHA-256 of the whole length.
        /// Example: 2.5 MiB gives 2 full chunks plus a remainder, so chunkCount is 3, with chunk
        /// sizes 1 MiB, 1 MiB and 0.5 MiB.
        /// </summary>
        public static byte[][] GetChunkSHA256Hashes(byte[] buffer, int length, out byte[] yLinearHash)
            {
            System.Security.Cryptography.SHA256 sha = System.Security.Cryptography.SHA256.Create();
            int chunkCount = length / ONE_MB;
            if ((length % ONE_MB) > 0)
                {
                chunkCount++;
                }

            // A length of zero takes this branch, which returns one hash from
            // CalculateSHA256Hash(null, 0, 0) for both outputs.
            if (chunkCount == 0)
                {
                yLinearHash = CalculateSHA256Hash(null, 0, 0);
                return new[] { CalculateSHA256Hash(null, 0, 0) };
                }

            byte[][] chunkHashes = new byte[chunkCount][];
            int chunkHashesIndex = 0;
            int chunkOffset = 0;
            int size = 0;
            size = length;
            while (size > 0)
                {
                int chunkLength = size < ONE_MB ? size : ONE_MB;
                chunkHashes[chunkHashesIndex++] = CalculateSHA256Hash(buffer, chunkOffset, chunkLength);
                // Feeds the same chunk into the running whole-buffer hash, so both results come
                // from a single walk over the buffer.
                sha.TransformBlock(buffer, chunkOffset, chunkLength, null, 0);
                chunkOffset += chunkLength;
                size -= chunkLength;
                }
            // Finalizes the running hash; sha.Hash holds the result only after this call.
            sha.TransformFinalBlock(new byte[0], 0, 0);
            yLinearHash = sha.Hash;
            return chunkHashes;
            }



        /// <summary>
        /// Repeatedly hashes adjacent pairs (left bytes followed by right bytes) into the next
        /// level until one hash is left. An odd last entry moves up unchanged. Example with chunks
        /// h0, h1, h2: the next level is [H(h0||h1), h2], then [H(H(h0||h1)||h2)]. A single input
        /// is returned as is.
        /// </summary>
        public static byte[] ComputeSHA256TreeHash(byte[][] chunkSHA256Hashes)
            {
            byte[][] prevLevelHashes = chunkSHA256Hashes;
            while (prevLevelHashes.GetLength(0) > 1)
                {

                // Ceiling of half the current level, e.g. 5 hashes give 3.
                int nextLevelLength = (prevLevelHashes.GetLength(0) / 2);
                if ((prevLevelHashes.GetLength(0) % 2) != 0)
                    {
                    nextLevelLength++;
                    }

                byte[][] nextLevelHashes = new byte[nextLevelLength][];

                for (int i = 0, j = 0; i < prevLevelHashes.GetLength(0); i += 2, j++)
                    {
                    if ((prevLevelHashes.GetLength(0) - i) > 1)
                        {
                        byte[] part1 = prevLevelHashes[i];
                        byte[] part2 = prevLevelHashes[i + 1];

                        byte[] total = new byte[part1.Length + part2.Length];
                        Buffer.BlockCopy(part1, 0, total, 0, part1.Length);
                        Buffer.BlockCopy(part2, 0, total, part1.Length, part2.Length);
                        nextLevelHashes[j] = CalculateSHA256Hash(total, 0, total.Length);
                        }
                    else
                        {

                        nextLevelHashes[j] = prevLevelHashes[i];
                        }
                    }
                prevLevelHashes = nextLevelHashes;
                }

            return prevLevelHashes[0];
            }


        public static byte[] CalculateSHA256Hash(byte[] inputBytes, int start, int count)
            {
            System.Security.Cryptography.SHA256 hasher = System.Security.Cryptography.SHA256.Create();
            byte[] yResult = hasher.ComputeHash(inputBytes, start, count);

            return yResult;
            }

        /// <summary>
        /// Also returns the digest as lowercase hex without dashes.
        /// </summary>
        public static byte[] CalculateSHA256Hash(byte[] inputBytes, int start, int count, out string sHashString)
            {
            System.Security.Cryptography.SHA256 hasher = System.Security.Cryptography.SHA256.Create();
            byte[] yResult = hasher.ComputeHash(inputBytes, start, count);
            sHashString = BitConverter.ToString(yResult).ToLower().Replace("-", "");
            return yResult;
            }


        public static byte[] CalculateHMACSHA1Hash(byte[] inputBytes, int start, int count, byte[] key)
            {
            // HMAC.Create() with no name returns the framework's default HMAC implementation,
            // keyed below.
            System.Security.Cryptography.HMAC hasher = System.Security.Cryptography.HMAC.Create();
            hasher.Key = key;

            byte[] yResult = hasher.ComputeHash(inputBytes, start, count);

            return yResult;
            }

        public static byte[] CalculateHMACSHA1Hash(byte[] inputBytes, int start, int count, byte[] key, out string sHashString)
            {

            // Delegates to the overload above and adds the lowercase hex form of its result.
            byte[] yResult = CalculateHMACSHA1Hash(inputBytes, start, count, key);
            sHashString = BitConverter.ToString(yResult).ToLower().Replace("-", "");
            return yResult;
            }

        /// <summary>
        /// Hashes the concatenation of all given hashes in array order, so reordering them changes
        /// the result.
        /// </summary>
        public static byte[] CalculateSHA256MasterHash(byte[][] hashes, bool bAllowNulls = false)
        {

            

            System.Security.Cryptography.SHA256 hasher = System.Security.Cryptography.SHA256.Create();
            
            // A null hash is hashed as a single 0
            byte[] yZero = new byte[] { 0 };

            foreach(byte[] y in hashes)
            {
                // A null entry is replaced by the zero byte only when bAllowNulls is true;
                // otherwise y.Length on null throws NullReferenceException.
                if ((y == null) && bAllowNulls)
                {
                    hasher.TransformBlock(yZero, 0, yZero.Length, null, 0);
                }
                else
                {
                    hasher.TransformBlock(y, 0, y.Length, null, 0);
                }
                
            }
            hasher.TransformFinalBlock(new byte[0], 0, 0);
            return hasher.Hash;

        }



        /// <summary>
        /// HMAC-SHA256 over the UTF-8 bytes of data.
        /// </summary>
        public static byte[] HmacSHA256(String data, byte[] key)
            {
            string sHashAlgorithm = "HmacSHA256";
            var hashAlgorithm = System.Security.Cryptography.KeyedHashAlgorithm.Create(sHashAlgorithm);

            hashAlgorithm.Key = key;

            return hashAlgorithm.ComputeHash(
                Encoding.UTF8.GetBytes(data));
            }


        public static byte[] CalculateMD5Hash(byte[] inputBytes, int start, int count)
            {
            System.Security.Cryptography.MD5 hasher = System.Security.Cryptography.MD5.Create();
            byte[] yResult = hasher.ComputeHash(inputBytes, start, count);

            return yResult;
            }

        /// <summary>
        /// Example: {0xAB, 0x01} becomes "ab01".
        /// </summary>
        public static string GetHexCodeString(byte[] buffer)
            {
            return BitConverter.ToString(buffer).Replace("-", "").ToLower();
            }

        /// <summary>
        /// Parses each pair of characters starting at even indexes as hex, e.g. "ab01" gives {0xAB,
        /// 0x01}. An odd-length string makes the last Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public static byte[] HexStringToByteArray(string hex)
            {
            return Enumerable.Range(0, hex.Length)
                            .Where(x => x % 2 == 0)
                            .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                            .ToArray();
            }

        /// <summary>
        /// No conversion to UTC is done before appending "GMT", so the caller must pass a UTC time.
        /// Day and month names come from the current culture.
        /// </summary>
        public static string GetRFC822Date(DateTime date)
            {
            return date.ToString("ddd, dd MMM yyyy HH:mm:ss ") + "GMT";
            }

        /// <summary>
        /// T and Z are not format specifiers and are copied literally; SignRequest passes
        /// DateTime.UtcNow so the Z matches the value.
        /// </summary>
        public static string GetISO8601Date(DateTime dt)
            {
            return dt.ToString("yyyyMMddTHHmmssZ");
            }

        public static string GetYYYYMMDDDate(DateTime dt)
            {
            // Eight digits: year, month, day.
            return dt.ToString("yyyyMMdd");
            }

        public static string GetHeaderTimestamp(DateTime dt)
            {
            // No time zone is attached; the value is formatted exactly as given.
            return dt.ToString("yyyy-MM-dd HH:mm:ss");
            }



        }
    }
