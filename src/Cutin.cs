using UnityEngine;

/// <summary>
/// The driver's cut-in and voice. Build picks the driver picture; Play shows it for showTime
/// seconds; PlayVoice plays the line of the given type.
/// </summary>
public class Cutin : MonoBehaviour
{
	/// <summary>COMBO_1..COMBO_13 (2..14) are the edge-shot combo calls.</summary>
	public enum eVoiceType
	{
		START = 0,
		GO,
		COMBO_1,
		COMBO_2,
		COMBO_3,
		COMBO_4,
		COMBO_5,
		COMBO_6,
		COMBO_7,
		COMBO_8,
		COMBO_9,
		COMBO_10,
		COMBO_11,
		COMBO_12,
		COMBO_13,
		END,
		OIL,
		CHECKPOINT,
		BOOST,
		TURBO,
	}

	public enum eAnimation
	{
		Show = 0,
	}

	public UISprite cutinSprite;
	public string spriteHead = "Cutin_";
	/// <summary>One source per eVoiceType.</summary>
	public AudioSource[] voiceList;
	public float showTime = 1.5f;

	[System.NonSerialized] public int model;

	private void Start()
	{
		NGUITools.SetActive(cutinSprite.gameObject, false);
	}

	public void Build(int _model)
	{
		model = _model;
		cutinSprite.spriteName = spriteHead + _model;
	}

	public void Play(eAnimation _anim)
	{
		NGUITools.SetActive(cutinSprite.gameObject, true);
		CancelInvoke("_Hide");
		Invoke("_Hide", showTime);
	}

	private void _Hide()
	{
		NGUITools.SetActive(cutinSprite.gameObject, false);
	}

	public void PlayVoice(eVoiceType _voice)
	{
		int index = (int)_voice;
		if (voiceList == null || index >= voiceList.Length || voiceList[index] == null) return;
		voiceList[index].Play();
	}
}
