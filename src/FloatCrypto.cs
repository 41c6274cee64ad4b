using CryptographyUtils;

/// <summary>
/// A constant float of the score rules kept disguised in memory; Get gives it back.
/// </summary>
public class FloatCrypto
{
	protected CryptoFloat m_Value;

	public FloatCrypto(float value)
	{
		m_Value = value;
	}

	public float Get()
	{
		return m_Value.value;
	}
}
