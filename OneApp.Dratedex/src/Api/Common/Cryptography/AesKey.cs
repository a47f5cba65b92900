/*
 * Encrypts and decrypts with one AES instance in CBC mode with PKCS7 padding, keeping the same key
 * and IV for the object's lifetime. The byte[] constructor reads the key-then-IV layout that
 * Export writes, so new AesKey(other.Export()) decrypts what other encrypted.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace OneApp.Dratedex.Api.Common.Cryptography
{
	public class AesKey
	{
		private readonly Aes _aes;

		public AesKey()
		{
			_aes = CreateAes();
		}

		public AesKey(byte[] keyAndIv)
		{
			// A 32-byte input gives a 16-byte key and 48 bytes give a 32-byte key; the IV is
			// always the last 16 bytes.
			if (keyAndIv.Length < 32 || keyAndIv.Length % 16 != 0)
			{
				throw new ArgumentException(
					"The supplied data must be the key followed by an IV of 16 bytes. Key length must a multiple of 16.");
			}

			var keyLength = keyAndIv.Length - 16;

			var key = new byte[keyLength];
			var iv = new byte[16];

			Array.Copy(keyAndIv, 0, key, 0, key.Length);
			Array.Copy(keyAndIv, key.Length, iv, 0, 16);

			_aes = CreateAes();
			_aes.Key = key;
			_aes.IV = iv;
		}

		/// <summary>
		/// The argument is UTF-8 encoded as text, not Base64-decoded; only the result is Base64.
		/// </summary>
		public string Encrypt(string inputBase64)
		{
			var input = Encoding.UTF8.GetBytes(inputBase64);
			return Convert.ToBase64String(Encrypt(input));
		}

		public byte[] Encrypt(byte[] input)
		{
			// The capacity leaves room for up to 16 bytes of PKCS7 padding, so 10 input bytes
			// encrypt to 16 and 16 encrypt to 32. ToArray follows the using block because
			// disposing the CryptoStream writes the final block.
			var memoryStream = new MemoryStream(input.Length + _aes.BlockSize / 8);
			using (var cryptoTransform = _aes.CreateEncryptor())
			using (var cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write))
			{
				cryptoStream.Write(input, 0, input.Length);
			}

			return memoryStream.ToArray();
		}

		public string Decrypt(string inputBase64)
		{
			var input = Convert.FromBase64String((inputBase64));
			var result = Decrypt(input);
			return Encoding.UTF8.GetString(result);
		}

		public byte[] Decrypt(byte[] input)
		{
			using var memoryStream = new MemoryStream(input);
			using var cryptoTransform = _aes.CreateDecryptor();
			using var cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Read);
			using var decryptedStream = new MemoryStream(input.Length);
			cryptoStream.CopyTo(decryptedStream);
			return decryptedStream.ToArray();
		}

		public byte[] Export()
		{
			var key = _aes.Key;
			var iv = _aes.IV;
			var result = new byte[key.Length + iv.Length];
			Array.Copy(key, result, key.Length);
			Array.Copy(iv, 0, result, key.Length, iv.Length);

			return result;
		}

		private static Aes CreateAes()
		{
			Aes aes = Aes.Create();

			if (aes == null)
			{
				throw new InvalidOperationException("Could not retrieve AES implementation.");
			}

			aes.KeySize = 128;
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;

			return aes;
		}
	}
}
