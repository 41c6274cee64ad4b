/*
 * Fills one row of a driver selection list from a driver's data and ownership state, then lets the
 * list redraw that row later. Init is a coroutine: it names the button, routes the button's
 * messages to the given parent and loads the driver's asset bundle. Only after that load does it
 * read the voice clips and pick one of three cost-label layouts. ChangeSelectState and
 * ChangeHaveState redraw the same label, cost icon and check icon, so they rely on Init having
 * stored the price first.
 */
using System.Collections;
using UnityEngine;

public class DriverScroll : MonoBehaviour
{
	public UIButton choiceDriver;

	public UISprite driverImage;

	public UISprite costImage;

	public UISprite checkImage;

	public UILabel driverName;

	public UILabel driverInfo;

	public UILabel driverCost;

	public AudioClip equipSound;

	public GameObject m_SynergyObj;

	public UILabel m_SynergyName;

	private Vector3 originPos;

	/// <summary>
	/// Price kept from Init so that ChangeHaveState(false) can put it back on the label.
	/// </summary>
	private long costValue;

	public IEnumerator Init(DriverData data, CRSystem.Driver driver, GameObject parent)
	{
		NGUITools.SetActive(m_SynergyObj, false);
		// Text keys are one-based while the sprite name is zero-based: clientIndex 0 gives sprite
		// PTDriverPc0 but keys Char1 and Char1Exp.
		long setIndex = data.clientIndex + 1;
		choiceDriver.name = "ChoiceDriver_" + data.serverIndex;
		choiceDriver.GetComponentInChildren<UIButtonMessage>().target = parent;
		driverImage.atlas = AssetBundleManager.instance.GetResourceUIAtlas("Atlas_DriverPic", "Atlas_DriverPic");
		driverImage.spriteName = "PTDriverPc" + data.clientIndex;
		driverName.text = Localization.instance.Get("Char" + setIndex);
		driverInfo.text = Localization.instance.Get("Char" + setIndex + "Exp");
		string resourceName_CHOICE = data.driverName + "_VOX_CHOICE";
		string resourceName_EQUIP = data.driverName + "_VOX_EQUIP";
		// The bundle must finish loading before either voice clip can be read from it.
		yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(data.driverName));
		base.gameObject.GetComponentInChildren<UIButtonSound>().audioClip = AssetBundleManager.instance.GetResourceAudioClip(data.driverName, resourceName_CHOICE);
		equipSound = AssetBundleManager.instance.GetResourceAudioClip(data.driverName, resourceName_EQUIP);
		costValue = data.cost;
		originPos = driverCost.transform.localPosition;
		// Selected wins over owned. Selected shows the equipped text at x -50. Owned shows the
		// equip text at x -90 with both icons hidden. Otherwise the price shows with its icon.
		if (driver.isSelect)
		{
			driverCost.text = Localization.instance.Get("EuipIng");
			costImage.alpha = 0f;
			Vector3 pos = driverCost.transform.localPosition;
			pos.x = -50f;
			driverCost.transform.localPosition = pos;
		}
		else if (driver.haveDriver)
		{
			driverCost.text = Localization.instance.Get("CharEuip");
			costImage.alpha = 0f;
			checkImage.alpha = 0f;
			Vector3 pos = driverCost.transform.localPosition;
			pos.x = -90f;
			driverCost.transform.localPosition = pos;
		}
		else
		{
			driverCost.text = data.cost.ToString();
			checkImage.alpha = 0f;
		}
		// Only these two drivers show a bonus badge, each with its own text key.
		if (data.driverName.CompareTo("HANDOL") == 0 || data.driverName.CompareTo("REICA") == 0)
		{
			NGUITools.SetActive(m_SynergyObj, true);
			switch (data.driverName)
			{
			case "HANDOL":
				m_SynergyName.text = Localization.instance.Get("Bonus_602");
				break;
			case "REICA":
				m_SynergyName.text = Localization.instance.Get("Bonus_Napoli");
				break;
			}
		}
		else
		{
			NGUITools.SetActive(m_SynergyObj, false);
		}
	}

	public void ChangeSelectState(bool isSel)
	{
		if (isSel)
		{
			driverCost.text = Localization.instance.Get("EuipIng");
			costImage.alpha = 0f;
			checkImage.alpha = 1f;
			Vector3 pos = driverCost.transform.localPosition;
			pos.x = -50f;
			driverCost.transform.localPosition = pos;
		}
		else
		{
			driverCost.text = Localization.instance.Get("CharEuip");
			costImage.alpha = 0f;
			checkImage.alpha = 0f;
			Vector3 pos = driverCost.transform.localPosition;
			pos.x = -90f;
			driverCost.transform.localPosition = pos;
		}
	}

	public void ChangeHaveState(bool isHave)
	{
		if (isHave)
		{
			driverCost.text = Localization.instance.Get("EuipIng");
			costImage.alpha = 0f;
			checkImage.alpha = 1f;
			Vector3 pos = driverCost.transform.localPosition;
			pos.x = -50f;
			driverCost.transform.localPosition = pos;
		}
		else
		{
			driverCost.text = costValue.ToString();
			costImage.alpha = 1f;
			checkImage.alpha = 0f;
		}
	}
}
