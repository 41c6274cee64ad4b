using UnityEngine;

/// <summary>The boss warning: shows the boss's picture for showTime seconds as it appears.</summary>
public class BossAppearCutin : MonoBehaviour
{
	public UISprite bossSprite;
	public string spriteHead = "BossCutin_";
	public float showTime = 2f;

	private void Start()
	{
		NGUITools.SetActive(bossSprite.gameObject, false);
	}

	public void AppearCutin(int bossIdx)
	{
		bossSprite.spriteName = spriteHead + bossIdx;
		NGUITools.SetActive(bossSprite.gameObject, true);
		CancelInvoke("_Hide");
		Invoke("_Hide", showTime);
	}

	private void _Hide()
	{
		NGUITools.SetActive(bossSprite.gameObject, false);
	}
}
