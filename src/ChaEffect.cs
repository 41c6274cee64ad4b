using UnityEngine;

/// <summary>The edge-shot flash on the side of the car that was passed, shown for showTime seconds.</summary>
public class ChaEffect : MonoBehaviour
{
	public GameObject leftEffect;
	public GameObject rightEffect;
	public float showTime = 0.5f;

	private void Start()
	{
		_Hide();
	}

	/// <summary>isLeft: the passed car was on the player's left.</summary>
	public void Set(bool isLeft)
	{
		NGUITools.SetActive(leftEffect, isLeft);
		NGUITools.SetActive(rightEffect, !isLeft);
		CancelInvoke("_Hide");
		Invoke("_Hide", showTime);
	}

	private void _Hide()
	{
		NGUITools.SetActive(leftEffect, false);
		NGUITools.SetActive(rightEffect, false);
	}
}
