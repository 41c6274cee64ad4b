/*
 * Shows the player's gold and trophy counts from PlayerDataBase. The text is redrawn on the gold
 * and trophy change events, which are subscribed in Awake and removed in OnDestroy. Init shows or
 * hides both entries and their buy buttons.
 */
using UnityEngine;

/// <summary>
/// 
/// MoneyInfo <MonoBehaviour> [LobbyMenu Entity]
/// Comment: 
/// 
/// Containers
/// 	- 
/// Parents
/// 	- LobbyMenu <GameObject>
/// </summary>
public class MoneyInfo : MonoBehaviour
{
	public UILabel[] label;
	public UISprite[] sprite;
	public UIButton btnTrophy= null;
	public UIButton btnGold = null;

	/// <summary>
	/// The setter ignores its value; the amount always comes from PlayerDataBase.
	/// </summary>
	public long myMoney
	{
		get { return PlayerDataBase.instance.goldAmount; }
		set { }
	}

	public long myTrophy
	{
		get { return PlayerDataBase.instance.trophyCount; }
		set { }
	}

	/// <summary>
	/// These values index label and sprite: 0 is money and 1 is trophy, which matches the literal
	/// indices used in _UpdateUI.
	/// </summary>
	public enum eLabel
	{
		MyMoney,
		MyTrophy,
	}

	protected void OnChagedMoney(long value)
	{
		_UpdateUI();
	}

	protected void OnChagedTrophy(long value)
	{
		_UpdateUI();
	}

	void Awake()
	{
		PlayerDataBase.instance.Event_ChangedGold += OnChagedMoney;
		PlayerDataBase.instance.Event_ChangedTrophy += OnChagedTrophy;

		_UpdateUI();
	}

	void OnDestroy()
	{
		PlayerDataBase.instance.Event_ChangedGold -= OnChagedMoney;
		PlayerDataBase.instance.Event_ChangedTrophy -= OnChagedTrophy;
	}

	public void VisibleTrophy(float alpha)
	{
		label[(int)eLabel.MyTrophy].alpha	= alpha;
		sprite[(int)eLabel.MyTrophy].alpha	= alpha;
		// The buy button is shown only when alpha is exactly 1.0; e.g. 0.5 leaves the entry half
		// visible but hides the button.
		bool trophyButtonEnable = (alpha == 1.0f);
		NGUITools.SetActive(btnTrophy.gameObject, trophyButtonEnable);
	}

	public void VisibleMoney(float alpha)
	{
		label[(int)eLabel.MyMoney].alpha	= alpha;
		sprite[(int)eLabel.MyMoney].alpha	= alpha;
		bool moneyButtonEnable = (alpha == 1.0f);
		NGUITools.SetActive(btnGold.gameObject, moneyButtonEnable);
	}

	void OnBuyGold()
	{		
		GoldMain.Create();
	}

	void OnBuyTrophy()
	{				
		ShopTrophy.Create(HTTP.instance.accountSeq);
	}

	public void Init(bool flag)
	{
		if (flag == true)
		{
			VisibleMoney(1.0f);			
			VisibleTrophy(1.0f);
			_UpdateUI();
		}
		else
		{
			// Hiding does not refresh the text; Init(true) redraws it.
			VisibleMoney(0.0f);			
			VisibleTrophy(0.0f);
		}
	}

	public void _UpdateUI()
	{
		label[0].text = PlayerDataBase.instance.goldAmount.ToString();
		label[1].text = PlayerDataBase.instance.trophyCount.ToString();
	}
}
