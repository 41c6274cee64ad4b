using CryptographyUtils;

/// <summary>
/// A constant int of the score rules kept disguised in memory; Get gives it back.
/// </summary>
public class IntCrypto
{
	protected CryptoInt m_Value;

	public IntCrypto(int value)
	{
		m_Value = value;
	}

	public int Get()
	{
		return m_Value.value;
	}
}
