using UnityEngine;

/// <summary>
/// The item offered in the middle of the screen: nitro at the start, the emergency oil (owned or to
/// buy) when the oil runs out. The offer stands for showDuration seconds; a press uses the item.
/// </summary>
public class CenterItemButton : MonoBehaviour
{
	public UISprite itemSprite;
	public UILabel timeLabel;
	public float showDuration = 5f;

	private CRSystem.eItemCode m_ItemCode;
	private bool m_IsBuy;
	private float m_RemainTime;

	/// <summary>Offers an owned item; a player who owns none is offered nothing.</summary>
	public void SetItemCode(CRSystem.eItemCode itemCode)
	{
		if (CRSystem.instance.currentItemCount != null && CRSystem.instance.currentItemCount.GetItemCount(itemCode) > 0)
		{
			_Show(itemCode, false);
		}
	}

	/// <summary>Offers an item to buy and use at once.</summary>
	public void SetBuyUseItem(CRSystem.eItemCode itemCode)
	{
		_Show(itemCode, true);
	}

	private void _Show(CRSystem.eItemCode itemCode, bool isBuy)
	{
		m_ItemCode = itemCode;
		m_IsBuy = isBuy;
		m_RemainTime = showDuration;
		itemSprite.spriteName = (isBuy ? "buy_" : "item_") + itemCode.ToString();
		NGUITools.SetActiveChildren(gameObject, true);
	}

	public void UnVisible()
	{
		m_RemainTime = 0f;
		NGUITools.SetActiveChildren(gameObject, false);
	}

	/// <summary>Whole seconds the offer still stands; 0 when nothing is offered.</summary>
	public int ShowTime()
	{
		return Mathf.CeilToInt(m_RemainTime);
	}

	private void Update()
	{
		if (m_RemainTime <= 0f || Player.instance.isPause) return;
		m_RemainTime -= Time.deltaTime;
		timeLabel.text = ShowTime().ToString();
		if (m_RemainTime <= 0f) UnVisible();
	}

	private void OnClick()
	{
		if (m_RemainTime <= 0f) return;

		Player player = Player.instance;
		if (m_ItemCode == CRSystem.eItemCode.Emergency)
		{
			player.PressedEmergencyOilButton(!m_IsBuy);
		}
		else
		{
			player.PressedNitroOfStartButton();
		}
		UnVisible();
	}
}
