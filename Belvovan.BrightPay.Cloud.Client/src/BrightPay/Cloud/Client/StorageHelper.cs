/*
 * Compresses a string, encrypts the compressed bytes with an AES key, and uploads the result to an
 * Azure block blob. Compression comes first because encrypted output barely compresses. An MD5 of
 * the final bytes is attached to the blob before upload.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Belvovan.BrightPay.Cloud;
using Belvovan.BrightPay.Cloud.Common;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Belvovan.BrightPay.Cloud.Common.Services;
using System.IO.Compression;

namespace Belvovan.BrightPay.Cloud.Client
{
    public class StorageHelper
    {
        public static void UploadToAzureBlob(string sUploadUrl, string sEncryptKey, string sData)
        {
            byte[] compressedData = CompressionService.CompressString(sData, null);

            var encryptor = new AesEncryptor(sEncryptKey);
            byte[] encryptedData = encryptor.Encrypt(compressedData, 0, compressedData.Length);

            MD5 md5gen = MD5.Create();
            // The hash covers the encrypted bytes, exactly what is sent, and is base64-encoded as
            // the ContentMD5 property expects.
            string sMD5 = Convert.ToBase64String(md5gen.ComputeHash(encryptedData));

            try
            {
                // The blob's location and any access rights come wholly from sUploadUrl, since no
                // separate credentials are passed.
                var blob = new CloudBlockBlob(new Uri(sUploadUrl));
                blob.Properties.ContentMD5 = sMD5;

                var fs = new MemoryStream(encryptedData);
                fs.Position = 0;
                using (fs)
                {
                    // Uploads the whole encrypted buffer, starting from position 0.
                    blob.UploadFromStream(fs);
                }

            }
            catch (Exception err)
            {
                throw err;
            }
        }
    }
}
