/*
 * Show and Hide switch every object in anchorList on or off together; the component itself is
 * disabled once Start runs.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public GameObject[] anchorList;

	private void Start()
	{
		base.enabled = false;
	}

	public void Show()
	{
		GameObject[] array = anchorList;
		foreach (GameObject go in array)
		{
			NGUITools.SetActive(go, true);
		}
	}

	public void Hide()
	{
		GameObject[] array = anchorList;
		foreach (GameObject go in array)
		{
			NGUITools.SetActive(go, false);
		}
	}
}
