/*
 * Shows a single record popup listing the player's stats. Create destroys any earlier instance
 * tracked in the static field, instantiates the prefab under the "Popup" tagged object and calls
 * SetData. SetData writes a localized title and a value from PlayerDataBase into each numbered row
 * through the LocalizePool component. OnExit and ReleaseObject destroy the popup again.
 */
using UnityEngine;

public class MyRecord : MonoBehaviour {

	static MyRecord	currentRecord = null; // 현재 화면에 Record가 띄워져있는지 판단한다.

	private LocalizePool 		local;

	// Use this for initialization
	void Awake()
	{
		// Awake runs during Instantiate when the prefab is active, so local is already initialized
		// when Create calls SetData; the null check keeps Init to a single call.
		if(local == null)
		{
			local = GetComponent<LocalizePool>();
			local.Init();
		}
	}

	void Start () {
	
	}
	
	public static MyRecord Create() {			 
			
		ReleaseObject();
		
		GameObject obj = (GameObject) GameObject.Instantiate( Resources.Load("UI/Prefabs/MyRecord") );
		
		GameObject gobjPopUp = GameObject.FindGameObjectWithTag("Popup");
		
		// Without a "Popup" tagged object the record keeps the transform it was instantiated with.
		if( gobjPopUp != null ) {
			
			obj.transform.parent = gobjPopUp.transform;	
			obj.transform.localPosition =  new Vector3(0f,0f,-5f);
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
			
		}	
		
		MyRecord pop = obj.GetComponent<MyRecord>();	
		currentRecord = pop; // static 에 등록하고
		pop.SetData();
		
		return pop;
	
	}


	/// <summary>
	/// Fills rows 0 to 21, 22 in all. LocalizePool must find a "N_Title_Label" and a
	/// "N_Value_Label" entry for each row, with N the row number. Values are written with plain
	/// ToString, so no digit grouping or units are added.
	/// </summary>
	private void SetData() {

		string title = Localization.instance.Get("RecordDistance");
		local.SetLabel("0_Title_Label", title);
		// Row 0 pairs the "RecordDistance" text with play_Distance_Init; every other row follows
		// the same key-and-field pattern.
		local.SetLabel("0_Value_Label", PlayerDataBase.instance.play_Distance_Init.ToString());

		title = Localization.instance.Get("RecordTotalDistance");
		local.SetLabel("1_Title_Label", title);
		local.SetLabel("1_Value_Label", PlayerDataBase.instance.distanceTotal.ToString());

		title = Localization.instance.Get("RecordMaxSpeed");
		local.SetLabel("2_Title_Label", title);
		local.SetLabel("2_Value_Label", PlayerDataBase.instance.speed.ToString());

		title = Localization.instance.Get("RecordMaxGold");
		local.SetLabel("3_Title_Label", title);
		local.SetLabel("3_Value_Label",PlayerDataBase.instance.play_EarnGold_Init.ToString());

		title = Localization.instance.Get("RecordMaxCombo");
		local.SetLabel("4_Title_Label", title);
		local.SetLabel("4_Value_Label", PlayerDataBase.instance.play_MaxCombo_Init.ToString()); 

		title = Localization.instance.Get("RecordTotalCombo");
		local.SetLabel("5_Title_Label", title);
		local.SetLabel("5_Value_Label", PlayerDataBase.instance.play_ComboTotal_Init.ToString());  

		title = Localization.instance.Get("RecordMaxScore");
		local.SetLabel("6_Title_Label", title);
		local.SetLabel("6_Value_Label", PlayerDataBase.instance.play_EarnScore_Init.ToString());
		
		title = Localization.instance.Get("RecordMaxPoint");
		local.SetLabel("7_Title_Label", title);
		local.SetLabel("7_Value_Label", PlayerDataBase.instance.play_ExchangePoint_Init.ToString());
		
		title = Localization.instance.Get("RecordGoldAmt");
		local.SetLabel("8_Title_Label", title);
		local.SetLabel("8_Value_Label", PlayerDataBase.instance.play_Gold_Init.ToString());
		
		title = Localization.instance.Get("RecordGoldUse");
		local.SetLabel("9_Title_Label", title);
		local.SetLabel("9_Value_Label",PlayerDataBase.instance.play_Gold_Use.ToString());
		
		title = Localization.instance.Get("RecordPlayCount");
		local.SetLabel("10_Title_Label", title);
		local.SetLabel("10_Value_Label",PlayerDataBase.instance.play_LoopPlayCount_Init.ToString());
		
		title = Localization.instance.Get("RecordCrachCount");
		local.SetLabel("11_Title_Label", title);
		local.SetLabel("11_Value_Label",PlayerDataBase.instance.obs_Collision_Init.ToString());

		title = Localization.instance.Get("RecordMaxSpeedCrashCount");
		local.SetLabel("12_Title_Label", title);
		local.SetLabel("12_Value_Label",PlayerDataBase.instance.obs_MaxSpeedCrash_Init.ToString());
		
		title = Localization.instance.Get("RecordTotalCarDestroyCount");
		local.SetLabel("13_Title_Label", title);
		local.SetLabel("13_Value_Label",PlayerDataBase.instance.obs_KillPolice_Init.ToString());

		title = Localization.instance.Get("RecordJumpCount");
		local.SetLabel("14_Title_Label", title);
		local.SetLabel("14_Value_Label",PlayerDataBase.instance.conLevel_Up_Init.ToString());
		
		// Rows 15 to 21 each show one item's use count, keyed "RecordItem1Use" through
		// "RecordItem7Use".
		title = Localization.instance.Get("RecordItem1Use");
		local.SetLabel("15_Title_Label", title);
		local.SetLabel("15_Value_Label",PlayerDataBase.instance.play_UseSpeedItem_Init.ToString());
		
		title = Localization.instance.Get("RecordItem2Use");
		local.SetLabel("16_Title_Label", title);
		local.SetLabel("16_Value_Label",PlayerDataBase.instance.play_UseExchangeCoinItem_Init.ToString());
		
		title = Localization.instance.Get("RecordItem3Use");
		local.SetLabel("17_Title_Label", title);
		local.SetLabel("17_Value_Label",PlayerDataBase.instance.play_UseMagnetCatchItem_Init.ToString());
		
		title = Localization.instance.Get("RecordItem4Use");
		local.SetLabel("18_Title_Label", title);
		local.SetLabel("18_Value_Label",PlayerDataBase.instance.play_UseCarCrashFeverItem_Init.ToString());
		
		title = Localization.instance.Get("RecordItem5Use");
		local.SetLabel("19_Title_Label", title);
		local.SetLabel("19_Value_Label",PlayerDataBase.instance.play_UseCrashCatchItem_Init.ToString());
		
		title = Localization.instance.Get("RecordItem6Use");
		local.SetLabel("20_Title_Label", title);
		local.SetLabel("20_Value_Label", PlayerDataBase.instance.play_UseCarMagnetItem_Init.ToString());
		
		title = Localization.instance.Get("RecordItem7Use");
		local.SetLabel("21_Title_Label", title);
		local.SetLabel("21_Value_Label", PlayerDataBase.instance.play_UseSpeedMaxItem_Init.ToString());		
	}

	/// <summary>
	/// Closing runs the same static release, which destroys the instance tracked in currentRecord;
	/// while this popup is the open one, that instance is this popup.
	/// </summary>
	void OnExit()
	{
		ReleaseObject();
	}

	/// <summary>
	/// Calling this with nothing open returns early, so repeated calls do nothing.
	/// </summary>
	public static void ReleaseObject()
	{
		if( currentRecord == null )
			return;
		
		// DestroyImmediate removes the object at once, not at the end of the frame, and only then
		// is currentRecord cleared.
		DestroyImmediate( currentRecord.gameObject );
		currentRecord = null;
	}
}
