using System;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// AES-128 in CBC mode with PKCS7 padding. Key and initial vector are the UTF-8 bytes of the
/// 16-character strings the server hands out at login; cipher text travels as standard Base64.
/// The parameterless form uses a key and vector of its own, made once per run, only to hide
/// values kept in memory.
/// </summary>
public class Aes
{
	private static byte[] ms_LocalKey = null;
	private static byte[] ms_LocalIV = null;

	private byte[] m_Key;
	private byte[] m_IV;

	public Aes()
	{
		if (ms_LocalKey == null)
		{
			ms_LocalKey = RandomNumberGenerator.GetBytes(16);
			ms_LocalIV = RandomNumberGenerator.GetBytes(16);
		}
		m_Key = ms_LocalKey;
		m_IV = ms_LocalIV;
	}

	public Aes(string key, string initialVector)
	{
		m_Key = Encoding.UTF8.GetBytes(key);
		m_IV = Encoding.UTF8.GetBytes(initialVector);
	}

	private System.Security.Cryptography.Aes _Create()
	{
		System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create();
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		aes.Key = m_Key;
		aes.IV = m_IV;
		return aes;
	}

	/// <summary>
	/// Plain text in, Base64 cipher text out.
	/// </summary>
	public string Encrypt(string plainText)
	{
		byte[] plain = Encoding.UTF8.GetBytes(plainText == null ? string.Empty : plainText);
		using (System.Security.Cryptography.Aes aes = _Create())
		{
			return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
		}
	}

	/// <summary>
	/// Base64 cipher text in, plain text out. Empty text gives empty text, so a value never stored
	/// reads as empty.
	/// </summary>
	public string Decrypt(string cipherText)
	{
		if (string.IsNullOrEmpty(cipherText))
		{
			return string.Empty;
		}
		byte[] cipher = Convert.FromBase64String(cipherText);
		using (System.Security.Cryptography.Aes aes = _Create())
		{
			return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
		}
	}
}
