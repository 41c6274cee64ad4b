/*
 * Shows the invite event: the player's invite count and which reward tiers it has reached. Awake
 * fetches the LocalizePool once and calls Init with PlayerDataBase.instance.inviteCount. Init
 * lights a sprite per tier reached, fills the labels and moves the popup under the Popup-tagged
 * object. When the prefab is active, Awake runs inside the Instantiate call in Create, so Create's
 * own placement at (0, 0, -5) runs after Init's (-100, 0, -10) and replaces it.
 */
using UnityEngine;

public class InviteEventPopup : PopupBase
{
	/// <summary>
	/// Indices into sprite: Event_1 marks the 10-invite tier, Event_2 the 30-invite tier.
	/// </summary>
	public enum eSprite
	{
		Event_1=0,
		Event_2
	}
	
	private LocalizePool local;
	
	public UISprite[] sprite;
	
    #region GlobalUI
    private static InviteEventPopup ms_Instance = null;
    public static InviteEventPopup Create(PopupStd.ResultHandle resultHandle)
    {
        ReleaseObject();

        GameObject Obj = GameObject.Instantiate(Resources.Load("UI/Prefabs/InviteEventPopup")) as GameObject;

        // 부모 설정..
        GameObject parentObj = GameObject.FindGameObjectWithTag("Popup");
        if (parentObj != null)
        {
            Obj.transform.parent = parentObj.transform;
            Obj.transform.localPosition = new Vector3(0f, 0f, -5f);
            Obj.transform.localRotation = Quaternion.identity;
            Obj.transform.localScale = Vector3.one;
        }

        ms_Instance = Obj.GetComponent<InviteEventPopup>();
        ms_Instance.m_ResultHandle = resultHandle;

        return ms_Instance;
    }

    public static void ReleaseObject()
    {
        if (ms_Instance == null)
            return;

        GameObject.DestroyImmediate(ms_Instance.gameObject);
        ms_Instance = null;
    }
    #endregion

	#region override
	private void Awake()
	{
		if ( local == null )
		{
            local = GetComponent<LocalizePool>();
            local.Init();
        }
        Init ( PlayerDataBase.instance.inviteCount );
	}
	
	private void Start()
	{
		
	}
	#endregion
	
    #region public
    public void Init(int inviteCount)
	{
		// Thresholds are inclusive: 25 invites lights only Event_1, 30 lights both, and unreached
		// tiers keep the prefab's alpha.
		if ( inviteCount >= 10 )
		{
			sprite[(int)eSprite.Event_1].alpha = 1.0f;
		}
		
		if ( inviteCount >= 30 )
		{
			sprite[(int)eSprite.Event_2].alpha = 1.0f;
		}
		
		string Event1 = string.Format ( Localization.instance.Get ( "Event1" ) );
		local.SetLabel ( "Total_Count_Label", Event1 );
		
		// The count is substituted into the localized InviteCount format; the two count labels
		// below use the same 10 and 30 as the thresholds.
		string InviteCount = string.Format ( Localization.instance.Get ( "InviteCount" ), inviteCount );
        local.SetLabel("CurrentCount_Label", InviteCount);

        string CountText = Localization.instance.Get("CountText");

        local.SetLabel("0_Count_Label", CountText, 10);
        local.SetLabel("1_Count_Label", CountText, 30);
		
		GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
        if (popupRoot != null)
        {
            base.transform.parent = popupRoot.transform;
            base.transform.localPosition = new Vector3(-100.0f, 0.0f, -10.0f);
            base.transform.localRotation = Quaternion.identity;
        }
    }
    #endregion

    #region CallBackEvent
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnExit()
    {
        SendResult(PopupResult.eResultType.Done);
        ReleaseObject();
    }
    #endregion
}
