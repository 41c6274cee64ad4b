/*
 * Holds the four lobby tab buttons and sets their new marks. The shop and driver marks come from
 * Glocalization options, the car house mark from CarInfoManager and the mailbox mark from
 * GameEventSystem. All four are set once in Start. After that only the mailbox mark changes, on
 * the MailBoxNewItem event. Awake stores the most recently woken instance as the static one.
 */
using UnityEngine;

/// <summary>
/// 
/// LobbyTabButtonContents <MonoBehaviour>
/// Comment: 
/// 
/// Containers
/// 	- 
/// Parents
/// 	- TabButtonContents <GameObject>
/// </summary>
public class LobbyTabButtonContents : MonoBehaviour
{
	protected static LobbyTabButtonContents ms_Instance = null;
	public static LobbyTabButtonContents instance {
		get { return ms_Instance; }
	}

	public LobbyTabButton m_ShopButton;
	public LobbyTabButton m_DriverButton;
	public LobbyTabButton m_MyCarHouseButton;
	public LobbyTabButton m_MailBoxButton;

	void Awake()
	{
		ms_Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		GameEventSystem.instance.EventHandle_MailBoxNewItem += OnEventMailBoxNewItem;
		_UpdateUI();
	}

	void OnDestroy()
	{
		GameEventSystem.instance.EventHandle_MailBoxNewItem -= OnEventMailBoxNewItem;
	}

	void OnEventMailBoxNewItem(bool isNewItem)
	{
		// The event's argument is ignored; the mark is re-read from
		// GameEventSystem.isMailBoxNewItem.
		_UpdateMailBoxUI();
	}

	void _UpdateUI()
	{
		_UpdateMyCarHouseUI();
		_UpdateMailBoxUI();
		_UpdateShopUI();
		_UpdateDriverUI();
	}

	void _UpdateShopUI()
	{
		m_ShopButton.SetVisibleNewMark( Glocalization.instance.option.isVisibleLobbyShopTabNewIcon );
	}

	void _UpdateDriverUI()
	{
		m_DriverButton.SetVisibleNewMark( Glocalization.instance.option.isVisibleLobbyDriverTabNewIcon );
	}

	void _UpdateMailBoxUI()
	{
		bool visibleNewItem = GameEventSystem.instance.isMailBoxNewItem;
		m_MailBoxButton.SetVisibleNewMark( visibleNewItem );
	}

	void _UpdateMyCarHouseUI()
	{
		bool bVisibleNew = CarInfoManager.instance.isNewCarInDataBase;
		if (bVisibleNew == true)
		{
			m_MyCarHouseButton.SetVisibleNewMark(true);
		}
		else
		{
			m_MyCarHouseButton.SetVisibleNewMark(false);
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Passing true enables all four buttons and false disables them; each button object needs a
	/// UIButton component.
	/// </summary>
	public void SetAllButtonState(bool isDiable)
	{                
        m_ShopButton.GetComponent<UIButton>().isEnabled = isDiable;
        m_DriverButton.GetComponent<UIButton>().isEnabled = isDiable;
        m_MyCarHouseButton.GetComponent<UIButton>().isEnabled = isDiable;
        m_MailBoxButton.GetComponent<UIButton>().isEnabled = isDiable;
	}
}
