/*
 * On iPhone with a guest login, hides every listed button at start; elsewhere the buttons stay as
 * set.
 */
using UnityEngine;

public class returnMenuVisible : MonoBehaviour
{
	public UIButton[] visibleBnts;

	private void Start()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer && CRSystem.instance.isGuestLogin)
		{
			for (int i = 0; i < visibleBnts.Length; i++)
			{
				NGUITools.SetActive(visibleBnts[i].gameObject, false);
			}
		}
	}
}
