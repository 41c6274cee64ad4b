using UnityEngine;

/// <summary>
/// PlayerPrefs 로 값 저장 
/// </summary>
public class PlayOption
{

	/// <summary>
	/// PlayQuality is not a quality level; its name is used as the PlayerPrefs key.
	/// </summary>
	public enum eQuality
	{
		PlayQuality = -2,
		None     = -1,
		Default  = 0,		
		Low      = 1,
		
		End		 = 2,
	}
	
	private eQuality m_Quality;
	
	/// <summary>
	/// PlayerPrefs에 저장되어 있던 값으로 설정 
	/// </summary>
	public PlayOption()
	{
		 LoadPlayOptionAll();
	}
		
	/// <summary>
	/// 품질 
	/// </summary>
	public eQuality quality
	{
		get { return m_Quality;}
	    set { m_Quality = value;}
	}
	
	public bool SaveQuality()
	{
		// Saves under the key "PlayQuality", the same key the load step reads.
		PlayerPrefs.SetInt(eQuality.PlayQuality.ToString(), (int)quality);
		
		return true;
	}

	/// <summary>
	/// 전체 옵션 저장
	/// </summary>
	public void SavePlayOptionAll()
	{
		SaveQuality();
	}
	

	private void LoadPlayOptionAll()
	{
		// Uses Default when no value is saved yet; a stored int is cast back without a range
		// check.
		quality = (eQuality)PlayerPrefs.GetInt(eQuality.PlayQuality.ToString(), (int)eQuality.Default);
	}
}
