/*
 * Shows the player's send-tire event score, ticks one checkbox for each score threshold passed,
 * and shows the gift car's icon. BuildData runs from Awake during Instantiate, so everything is
 * filled in before Create returns.
 */
using UnityEngine;
using System;

public class SendTireEvent : Generic_SendTireEvent
{
	public UICheckbox[] sendTireCheckBox;
	
	public UILabel scoreLabel = null;
	
	public UISprite carIcon;
	
	private static SendTireEvent ms_Instance = null;
	
	public enum eGiftLevel
	{
		giftLv_One = 0,
		giftLv_Two,
		giftLv_Three,
		giftLv_Four,
		giftLv_Five,
	};
	
	public static SendTireEvent Create( PopupStd.ResultHandle resultHandle )
	{
		ReleaseObject();
		
		GameObject newPopup = MonoBehaviour.Instantiate( Resources.Load("UI/Prefabs/SendTireEventPop") ) as GameObject;
		
		GameObject popupRoot = GameObject.FindGameObjectWithTag( "Popup" );
		
		if( popupRoot != null )
		{
			newPopup.transform.parent = popupRoot.transform;
			newPopup.transform.localPosition = new Vector3(0,0,-5);
			newPopup.transform.localRotation = Quaternion.identity;
			newPopup.transform.localScale = Vector3.one;
		}
		
		ms_Instance = newPopup.GetComponent< SendTireEvent >();
		
		ms_Instance.m_ResultHandle = resultHandle;		
		
		return ms_Instance;
	}
	
	void Awake()
	{
		
		BuildData();
	}
	
	public void BuildData()
	{
		int score = PlayerDataBase.instance.sendTireScore;
		
		scoreLabel.text = score.ToString();
		
		int countNum = 0;
		// Each threshold must be strictly exceeded: 45 passes 40 and gives 3 boxes, exactly 100
		// gives 4, and 10 or less gives none.
		if( score > 100 )
		{
			countNum = 5;
		}
		else if( score > 60 )
		{
			countNum = 4;
		}
		else if( score > 40 )
		{
			countNum = 3;
		}
		else if( score > 30 )
		{
			countNum = 2;
		}
		else if( score > 10 )
		{
			countNum = 1;
		}
		
		// Boxes are only ticked, never unticked, starting from index 0, so sendTireCheckBox needs
		// at least five entries.
		for(int i=0; i<countNum; ++i)
		{
			sendTireCheckBox[i].isChecked = true;
		}
		
		string carName = Localization.instance.Get("SendTireEvent_CarName");
		
		CarDynamicData giftCarData = null;
		
		// The car is found by a localized name, and its atlas is set before the sprite name from
		// localization is applied.
		giftCarData = CarInfoManager.instance.GetCarDataByName( carName );
		
		carIcon.atlas = AssetBundleManager.instance.GetResourceUIAtlas( giftCarData.carIconAtlasName, giftCarData.carIconAtlasName );
		
		carIcon.spriteName = Localization.instance.Get("SendTireEvent_SpriteName");
	}
	
	public static void ReleaseObject()
	{
		if( ms_Instance == null )
		{
			return;
		}
		
		UnityEngine.Object.DestroyImmediate( ms_Instance.gameObject );
		ms_Instance = null;
	}
	
	void OnExit()
	{
		// The result is sent before the object is destroyed.
		SendResult( PopupResult.eResultType.Done, null );		
		
		ReleaseObject();
	}
}
