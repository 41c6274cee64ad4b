using UnityEngine;

/// <summary>Shows the points of a checkpoint for showTime seconds when it is passed.</summary>
public class CheckPointNumber : MonoBehaviour
{
	public SortNumericSprite numeric;
	public float showTime = 1.5f;

	private void Start()
	{
		NGUITools.SetActive(numeric.gameObject, false);
	}

	public void Play(int score)
	{
		numeric.SetNumericSprite(score);
		NGUITools.SetActive(numeric.gameObject, true);
		CancelInvoke("_Hide");
		Invoke("_Hide", showTime);
	}

	private void _Hide()
	{
		NGUITools.SetActive(numeric.gameObject, false);
	}
}
