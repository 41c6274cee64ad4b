using UnityEngine;

namespace CryptographyUtils
{
	/// <summary>
	/// An int that is never kept as itself in memory, so a memory editor cannot find or change it
	/// by its value. It is stored XORed with a key drawn for each wrapper, beside a second copy
	/// under another key; reading it checks the two against each other. Assigning the read value
	/// back makes a new wrapper with new keys (a re-key), as Player does every frame.
	/// </summary>
	public class CryptoInt
	{
		protected int m_Key;
		protected int m_Hidden;
		protected int m_CheckKey;
		protected int m_Check;

		public CryptoInt(int value)
		{
			m_Key = CustomRandom.Range(1, int.MaxValue);
			m_CheckKey = CustomRandom.Range(1, int.MaxValue);
			m_Hidden = value ^ m_Key;
			m_Check = value ^ m_CheckKey;
		}

		/// <summary>
		/// The value given. A copy changed behind the wrapper's back is reported as an error.
		/// </summary>
		public int value
		{
			get
			{
				int value = m_Hidden ^ m_Key;
				if (value != (m_Check ^ m_CheckKey))
				{
					Debug.LogError("CryptoInt : the value was changed in memory");
				}
				return value;
			}
		}

		public static implicit operator CryptoInt(int value)
		{
			return new CryptoInt(value);
		}

		public static implicit operator int(CryptoInt crypto)
		{
			return crypto.value;
		}
	}
}
