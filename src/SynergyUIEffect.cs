using UnityEngine;

/// <summary>Shows the driver's synergy banner for showTime seconds at the start of a run.</summary>
public class SynergyUIEffect : MonoBehaviour
{
	public UISprite driverSprite;
	public string spriteHead = "Synergy_";
	public float showTime = 2f;

	private void Start()
	{
		NGUITools.SetActive(driverSprite.gameObject, false);
	}

	public void ShowEffect(int driverNo)
	{
		driverSprite.spriteName = spriteHead + driverNo;
		NGUITools.SetActive(driverSprite.gameObject, true);
		CancelInvoke("_Hide");
		Invoke("_Hide", showTime);
	}

	private void _Hide()
	{
		NGUITools.SetActive(driverSprite.gameObject, false);
	}
}
