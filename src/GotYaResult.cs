/*
 * Shows the result of a GotYa draw: the car's class, icon and localized name, the retry cost, and
 * a follow-up popup for any gold or item won. Awake stores the newest instance in a static field
 * that get returns. Close, retry and completion events go to the LobbyMyCarHouseMainPage given
 * through myCarHouseMain. That page must be set before any of those events fires.
 */
using UnityEngine;
using System.Text;

public class GotYaResult : MonoBehaviour 
{
	private LobbyMyCarHouseMainPage		m_MyCarHouseMain;
	
	// for single instance
	static private GotYaResult			ms_Instance = null;
	
	// Setting Value :  UI
	public UILabel				m_lbCarName;
	public UILabel				m_lbCarClass;
	public UISprite 			m_CarImage;
	public UILabel				m_lbRetryButtonCost;
	
	// get instance
	static public GotYaResult get
	{
		get{ return ms_Instance; }
	}

	public LobbyMyCarHouseMainPage myCarHouseMain
	{
		set{ m_MyCarHouseMain = value; }
	}

	void	Awake()
	{
		// single instance
		ms_Instance = this;
	}
	
	/// <summary>
	/// Closing asks first: the yes/no popup gets this object and the string Release, which matches
	/// the method below.
	/// </summary>
	void	OnClose()
	{
		// popup window check
		PopUp.Create(PopUp.eStyle.YesNo, this.gameObject, "Release", string.Empty, "GotYaClose" );
	}
	
	// UI Close
	void	Release()
	{
		// Inform : my car house close
		m_MyCarHouseMain.OnCloseGotYaResult();
		
		// remove UI
		GameObject.DestroyImmediate(this.gameObject);
		// Cleared after the destroy so get no longer returns the removed popup.
		ms_Instance = null;
	}
	
	// retry
	void	OnRetry()
	{
		m_MyCarHouseMain.OnRetryGotYaResult();
	}

	// my car house id get car complete
	void	GotYa_EventCarCompleteServer()
	{	
		m_MyCarHouseMain.GotYa_EventCarCompleteServer();
	}

	// setting UI component
	public	void	UpdateCarInfoUI(HTTP_GotYa serverData, CarDynamicData carData)
	{
		// car class type
		string type = string.Format( "{0} class", carData.userCarClassType.ToString() );
		m_lbCarClass.text = type;

		// image

		StringBuilder iconName = new StringBuilder();

		// The sprite name is the car name and class joined by an underscore, so car X of class S
		// gives X_S.
		iconName.Append( carData.carName.ToString() );
		iconName.Append( "_" );
		iconName.Append( carData.userCarClassType.ToString() );
		m_CarImage.atlas = AssetBundleManager.instance.GetResourceUIAtlas( carData.carIconAtlasName, carData.carIconAtlasName );
		m_CarImage.spriteName = iconName.ToString();

		// Get Car Name
		string carname = Localization.instance.Get("GotYaGetCarMessage");
		string name = "CarName_" + carData.carName.ToString();
		name = Localization.instance.Get(name);
		carname = string.Format( carname, carData.userCarClassType.ToString(), name );
		m_lbCarName.text = carname;

		// get car
		int price = carData.gotyaRetryCost;
		m_lbRetryButtonCost.text = price.ToString();

		// get item
		CRSystem.eItemCode itemCode = (CRSystem.eItemCode)serverData.itemNo;
		string itemName = string.Empty;

		string itemMessage = Localization.instance.Get(itemCode.ToString());

		// item message
		if( serverData.goldAmt != 0 )
		{
			string gold = serverData.goldAmt.ToString();
			itemName = string.Format( Localization.instance.Get("GotYaGetItemAndGold"), carData.userCarClassType.ToString(), itemMessage, gold );
			
			PopUp.Create(PopUp.eStyle.Ok, this.gameObject, string.Empty, string.Empty, itemName.ToString());
            Generic_HTTP_Log.EventMoneyGive("002",0,serverData.goldAmt,0);
		}
		else if( serverData.itemNo != 0 )
		{	
			itemName = string.Format( Localization.instance.Get("GotYaGetItem"), carData.userCarClassType.ToString(), itemMessage  );

			PopUp.Create(PopUp.eStyle.Ok, this.gameObject, string.Empty, string.Empty, itemName.ToString());
		}
	}
}
