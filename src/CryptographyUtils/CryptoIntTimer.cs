using System;

namespace CryptographyUtils
{
	/// <summary>
	/// A time in seconds kept disguised in memory as a whole number of milliseconds in a CryptoInt.
	/// </summary>
	public class CryptoIntTimer
	{
		protected CryptoInt m_Milliseconds;

		public CryptoIntTimer(float seconds)
		{
			m_Milliseconds = (int)Math.Round(seconds * 1000f);
		}

		public float seconds
		{
			get { return m_Milliseconds.value / 1000f; }
		}

		public static implicit operator CryptoIntTimer(float seconds)
		{
			return new CryptoIntTimer(seconds);
		}

		public static implicit operator float(CryptoIntTimer timer)
		{
			return timer.seconds;
		}
	}
}
