using UnityEngine;

/// <summary>Shows the edge-shot combo count for showTime seconds after each edge shot.</summary>
public class ChaComboNumeric : MonoBehaviour
{
	public SortNumericSprite numeric;
	public float showTime = 1f;

	private void Start()
	{
		NGUITools.SetActive(numeric.gameObject, false);
	}

	public void Play(int combo)
	{
		numeric.SetNumericSprite(combo);
		NGUITools.SetActive(numeric.gameObject, true);
		CancelInvoke("_Hide");
		Invoke("_Hide", showTime);
	}

	private void _Hide()
	{
		NGUITools.SetActive(numeric.gameObject, false);
	}
}
