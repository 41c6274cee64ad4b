using System;

namespace CryptographyUtils
{
	/// <summary>
	/// A float kept disguised in memory the way CryptoInt keeps an int: its bits are held in a
	/// CryptoInt, so it is checked and re-keyed the same way.
	/// </summary>
	public class CryptoFloat
	{
		protected CryptoInt m_Bits;

		public CryptoFloat(float value)
		{
			m_Bits = BitConverter.ToInt32(BitConverter.GetBytes(value), 0);
		}

		public float value
		{
			get { return BitConverter.ToSingle(BitConverter.GetBytes(m_Bits.value), 0); }
		}

		public static implicit operator CryptoFloat(float value)
		{
			return new CryptoFloat(value);
		}

		public static implicit operator float(CryptoFloat crypto)
		{
			return crypto.value;
		}
	}
}
