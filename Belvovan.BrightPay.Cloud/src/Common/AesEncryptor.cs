/*
 * Encrypts and decrypts byte ranges with AES, using a 256-bit key derived from the text key passed
 * to the constructor. Encrypt draws a fresh random IV and puts it in front of the ciphertext, and
 * Decrypt reads those first 16 bytes back as the IV, so the two work as a pair. EncryptWithIV and
 * DecryptWithIV take the IV from the caller, and they neither write nor expect that prefix. Each
 * call builds its own Rijndael instance from the derived key, but Encrypt and Decrypt both write
 * into the same iv array field.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Linq;
using Belvovan.BrightPay.Cloud.Common.Services;

namespace Belvovan.BrightPay.Cloud.Common
{
    public class AesEncryptor
    {
        /// <summary>
        /// Holds the 32-byte key that SetPassword produces once; every encrypt and decrypt call
        /// reuses it.
        /// </summary>
        private Byte[] btEncryptionKey;
        /// <summary>
        /// Sized to the 16-byte AES block. Encrypt fills it with random bytes, and Decrypt copies
        /// the message prefix into it.
        /// </summary>
        private Byte[] iv = new Byte[16];
        private int EncryptKeySize = 256;
        /// <summary>
        /// Static, so all instances draw their IVs from one generator.
        /// </summary>
        static RandomNumberGenerator ivRandom = RandomNumberGenerator.Create();
        private string key = null;
        /// <summary>
        /// Appends the whole key to itself until it is at least 16 characters long, e.g. "abc"
        /// grows to 18 characters. This keeps the Substring(0, 15) in SetPassword from running past
        /// the end, so SetPassword must run after this padding.
        /// </summary>
        public AesEncryptor(string key)
            {
            if (string.IsNullOrEmpty(key))
                throw new ArgumentException("Key must not be empty.", "key");
            this.key = key;
            while (this.key.Length < 16)
                {
                this.key += key;
                }
            SetPassword();
            }

        public byte[] Encrypt(byte[] buffer, int offset, int length)
            {
            Byte[] encryptedData = null;
            Rijndael rijndael = Rijndael.Create();
            MemoryStream encryptedStream = null;
            CryptoStream encCryptoStream = null;
            rijndael.Key = btEncryptionKey;
            rijndael.IV = GetNewIV();
            
            encryptedStream = new MemoryStream();
            // The IV is written in the clear ahead of the ciphertext, so the output is 16 bytes
            // plus the padded ciphertext. For 20 input bytes under the default PKCS7 padding, that
            // is 16 + 32 = 48 bytes.
            encryptedStream.Write(rijndael.IV, 0, 16);
            encCryptoStream = new CryptoStream(encryptedStream, rijndael.CreateEncryptor(), CryptoStreamMode.Write);
            encCryptoStream.Write(buffer, offset, length);
            encCryptoStream.FlushFinalBlock();
            
            encryptedData = encryptedStream.ToArray();
            encCryptoStream.Close();
            return encryptedData;
            }
        
        
          public byte[] Decrypt(byte[] buffer, int offset, int length)
        {
            Byte[] decryptedData = null; 
            MemoryStream encryptedStream = null;
            
            encryptedStream = new MemoryStream();           
            encryptedStream.Position = 0;
            CryptoStream decCryptoStream = null;
            Rijndael rijndael = Rijndael.Create();
            rijndael.Key = btEncryptionKey;
 
            // Expects the Encrypt layout: the 16 bytes at offset are the IV, and the remaining
            // length - 16 bytes are ciphertext.
            Buffer.BlockCopy(buffer, offset, iv, 0, 16);
            rijndael.IV = iv;
            decCryptoStream = new CryptoStream(encryptedStream, rijndael.CreateDecryptor(), CryptoStreamMode.Write);
            decCryptoStream.Write(buffer, offset + 16, length - 16);
            decCryptoStream.FlushFinalBlock();

            decryptedData = encryptedStream.ToArray();
            decCryptoStream.Close();
            return decryptedData;
            }

        public byte[] EncryptWithIV(byte[] buffer, int offset, int length, byte[] _iv)
        {
            Byte[] encryptedData = null;
            Rijndael rijndael = Rijndael.Create();
            MemoryStream encryptedStream = null;
            CryptoStream encCryptoStream = null;
            rijndael.Key = btEncryptionKey;
            rijndael.IV = _iv;

            encryptedStream = new MemoryStream();
            encCryptoStream = new CryptoStream(encryptedStream, rijndael.CreateEncryptor(), CryptoStreamMode.Write);
            encCryptoStream.Write(buffer, offset, length);
            encCryptoStream.FlushFinalBlock();
            encryptedData = encryptedStream.ToArray();
            encCryptoStream.Close();
            return encryptedData;
        }

        public byte[] DecryptWithIV(byte[] buffer, int offset, int length, byte[] _iv)
        {
            Byte[] decryptedData = null;
            MemoryStream encryptedStream = null;

            encryptedStream = new MemoryStream();
            encryptedStream.Position = 0;
            CryptoStream decCryptoStream = null;
            Rijndael rijndael = Rijndael.Create();
            rijndael.Key = btEncryptionKey;
            rijndael.IV = _iv;
            decCryptoStream = new CryptoStream(encryptedStream, rijndael.CreateDecryptor(), CryptoStreamMode.Write);
            decCryptoStream.Write(buffer, offset, length);
            decCryptoStream.FlushFinalBlock();
            decryptedData = encryptedStream.ToArray();
            decCryptoStream.Close();
            return decryptedData;
        }

     
        
        private void SetPassword()
            {
         byte[] salt = System.Text.Encoding.UTF8.GetBytes(key.Substring(0, 15));
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(key, salt);
            btEncryptionKey = pdb.GetBytes(EncryptKeySize / 8);
            }
        
        // creates a random IV
        private Byte[] GetNewIV()
        {
            ivRandom.GetBytes(iv);
            return iv;
        }
        
        
        }

    }
