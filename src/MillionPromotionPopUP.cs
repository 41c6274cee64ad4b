/*
 * Shows the million promotion popup. Create first destroys any open instance, then loads the
 * prefab under the Popup root and runs Init, which reads the reward type from the promotion
 * database. Type 0 destroys the popup at once, type 1 shows the VIP group with VIP-suffixed item
 * names, and any other type shows the regular group. OnExit clears the promotion data and reports
 * Done, while OnOK reports Ok without clearing; both then destroy the popup.
 */
using System.Text;
using UnityEngine;


public class MillionPromotionPopUP : PopupBase
{
	//////////////////////////////////////////////////////////////
	// singleton
	private static MillionPromotionPopUP	ms_Instance = null;

	public GameObject VIPGO;
	public GameObject ItemGroup;
	public GameObject VIPItemGroup;
	public UILabel[] itemName;

	public static MillionPromotionPopUP Create(PopupStd.ResultHandle resultHandle)
	{
		// Releasing first keeps at most one popup alive and leaves the static slot pointing only
		// at the new one.
		ReleaseObject();
		GameObject _go = (GameObject)GameObject.Instantiate(Resources.Load("UI/Prefabs/MillionPromotionPopUP"));
		GameObject _root = GameObject.FindGameObjectWithTag("Popup");
		if( _root != null )
		{
			_go.transform.parent = _root.transform;
			_go.transform.localPosition = new Vector3(0f, 0f, -5f);
			_go.transform.localRotation = Quaternion.identity;
			_go.transform.localScale = Vector3.one;
		}

		ms_Instance = _go.GetComponent<MillionPromotionPopUP>();
		ms_Instance.m_ResultHandle = resultHandle;
		ms_Instance.Init();

		return ms_Instance;
	}
	private void Init() {
		int _rewardType = EventDataBase.instance.eventMillionPromotionDataBase.GetRewardType();
		if (_rewardType == 0)
		{
			// In this case Create returns null, because ReleaseObject clears ms_Instance before
			// Create returns it, and no result is sent to the handler.
			ReleaseObject();
			return;
		}

		bool _isVIPReward = _rewardType == 1;
		NNUtil.SetActive(VIPGO, _isVIPReward);

		StringBuilder _nameFormat = new StringBuilder();

		if (_isVIPReward)
		{
			_nameFormat.Length = 0;
			_nameFormat.Append("Million_Event_Item{0}_VIP");
		}
		else
		{
			_nameFormat.Length = 0;
			_nameFormat.Append("Million_Event_Item{0}");
		}

		for (int i = 0; i < itemName.Length; ++i)
		{			
			// Keys are numbered from 1, for example the first label gets the text of
			// "Million_Event_Item1" or "Million_Event_Item1_VIP".
			itemName[i].text = Localization.instance.Get(string.Format(_nameFormat.ToString(), i + 1));
		}

		// The VIP and regular groups are toggled with opposite values, so exactly one of them is
		// shown.
		NNUtil.SetActive(VIPItemGroup, _isVIPReward);
		NNUtil.SetActive(ItemGroup, !_isVIPReward);
	}

	public static void ReleaseObject()
	{
		if (ms_Instance == null)
			return;
		
		GameObject.DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}
	
	private void OnExit()
	{
		EventDataBase.instance.eventMillionPromotionDataBase.Clear();

		SendResult(PopupResult.eResultType.Done);
		ReleaseObject();
	}

	private void OnOK()
	{
		SendResult(PopupResult.eResultType.Ok);
		ReleaseObject();
	}

}
