/*
 * Shows tire icons, an overflow count and the recovery countdown from PlayerDataBase. Start calls
 * Init, which draws once and subscribes to tire count changes. It then runs a loop that refreshes
 * the countdown once per second while tires are below tireLimitMax. The countdown text is cleared
 * once that limit is reached.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 
/// TireBoard <MonoBehaviour>
/// Comment: 
/// 
/// Containers
/// 	- LobbyMenu <GameObject>
/// Parents
/// 	- 
/// </summary>
public class TireBoard : MonoBehaviour
{
	public enum eSprite
	{
		Tire_1,
		Tire_2,
		Tire_3,
		Tire_4,
		Tire_5,
		Tire_6,
	}

	public UISprite[]	sprite;
	public UILabel		timeLabel;
	public GameObject	haveTireObject;
    public UILabel      overTireCount;

	protected int		m_LastUpdateTireCount	= 0;
	protected float		m_LastUpdateTime	= 0.0f;

	public void Init()
	{
		OnEventUpdateTireCount(PlayerDataBase.instance.tireCount);
		PlayerDataBase.instance.Event_UpdateTireCount += OnEventUpdateTireCount;
	}

	void OnDestroy()
	{
		PlayerDataBase.instance.Event_UpdateTireCount -= OnEventUpdateTireCount;
	}

	private void UpdateTireUI(bool force)
	{
		// With force true an unchanged count is skipped, but the shown callers pass false, so they
		// always redraw.
		if (force == true && m_LastUpdateTireCount == PlayerDataBase.instance.tireCount)
		{
			return;
		}
		m_LastUpdateTireCount = PlayerDataBase.instance.tireCount;
		// Slots 0 to 5 need six sprites; e.g. a count of 4 shows slots 0 to 3 and hides 4 and 5.
		for (int i = 0; i <= 5; ++i)
		{
			if (i < PlayerDataBase.instance.tireCount)
			{
                sprite[i].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				sprite[i].spriteName = "PTMaxTireImg";
				sprite[i].MakePixelPerfect();
                // The scale is doubled after MakePixelPerfect resets it.
                sprite[i].transform.localScale = sprite[i].transform.localScale * 2;
			}
			else
			{
				sprite[i].color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			}
		}

        if (PlayerDataBase.instance.tireCount > PlayerDataBase.tireLimitMax)
        {
            overTireCount.alpha = 1.0f;
            // If tireLimitMax were 5, a count of 8 would show "+3".
            int count = PlayerDataBase.instance.tireCount - PlayerDataBase.tireLimitMax;
            overTireCount.text = "+" + count;
        }
        else
        {
            overTireCount.alpha = 0.0f;
        }
	}

	void UpdateTimeUI(bool force)
	{
		if (force == true)
		{
			// With force, an unchanged time or a time of 0 is not redrawn.
			if (m_LastUpdateTime == PlayerDataBase.instance.tireRemainTime)
			{
				return;
			}
			if (PlayerDataBase.instance.tireRemainTime == 0.0f)
			{
				return;
			}
		}
		m_LastUpdateTime = PlayerDataBase.instance.tireRemainTime;
		// Seconds are split into minutes and zero-padded seconds; e.g. 125.7 becomes 2:05.
		int min	= (int)(m_LastUpdateTime / 60);
		int sec	= (int)(m_LastUpdateTime % 60);
		string timeToText = string.Format("{0}:{1:D2}", min, sec);
		timeLabel.text = timeToText;
	}

	void Start()
	{
		Init();
		StartCoroutine(ProcessTimeUI());
	}

	IEnumerator ProcessTimeUI()
	{
		while (true)
		{
			yield return new WaitForSeconds(1.0f);
			if (PlayerDataBase.instance.tireCount < PlayerDataBase.tireLimitMax)
			{
				UpdateTimeUI(false);
			}
		}
	}

	void OnEventUpdateTireCount(int TireCount)
	{
		UpdateTireUI(false);
		if (PlayerDataBase.instance.tireCount >= PlayerDataBase.tireLimitMax)
		{
			timeLabel.text = string.Empty;
		}
	}

	void OnBuyTire()
	{
		ShopTire.Create( this.gameObject );
	}
}
