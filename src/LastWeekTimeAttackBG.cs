using UnityEngine;
using System.Collections;

/// <summary>
/// Last week's time-attack ranking among the player's friends. The list prefab is copied under the
/// popup and filled from the server's previous-week ranking.
/// </summary>
public class LastWeekTimeAttackBG : PopupBase
{
	public GameObject lastWeekRankScrollList_Obj = null;
	private LastWeekRankScrollList lastWeekRankScrollList = null;

	private static LastWeekTimeAttackBG ms_Instance = null;

	public static LastWeekTimeAttackBG Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();

		GameObject newPopup = Instantiate(Resources.Load("UI/Prefabs/LastWeekTimeAttackBG")) as GameObject;
		GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
		if (popupRoot != null)
		{
			newPopup.transform.parent = popupRoot.transform;
			newPopup.transform.localPosition = new Vector3(0, 0, -40);
			newPopup.transform.localRotation = Quaternion.identity;
			newPopup.transform.localScale = Vector3.one;
		}

		ms_Instance = newPopup.GetComponent<LastWeekTimeAttackBG>();
		ms_Instance.m_ResultHandle = resultHandle;
		ms_Instance.CreateScrollList();
		return ms_Instance;
	}

	public static void ReleaseObject()
	{
		if (ms_Instance == null)
		{
			return;
		}
		DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}

	void CreateScrollList()
	{
		GameObject scrollList = Instantiate(lastWeekRankScrollList_Obj) as GameObject;
		scrollList.transform.parent = transform;
		scrollList.transform.localPosition = new Vector3(0, 186, 0);
		scrollList.transform.localScale = Vector3.one;

		lastWeekRankScrollList = scrollList.GetComponentInChildren<LastWeekRankScrollList>();

		StartCoroutine("PrepareProcess");
	}

	/// <summary>
	/// A failed request shows the server's error code; the popup stays for the player to close.
	/// </summary>
	IEnumerator PrepareProcess()
	{
		Loading.Create("ReqeustPrevTimeAttackRanking");

		NetQuery.PrevTimeAttackRanking query = new NetQuery.PrevTimeAttackRanking();
		query.Build();
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));

		Loading.ReleaseObject();

		if (!dispatcherResult.isSuccess)
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, dispatcherResult.errorCode);
			yield break;
		}

		lastWeekRankScrollList.CreateLastWeekTimeAttack(dispatcherResult.GetReciveData<NetRecive.PrevTimeAttackRanking>());
	}

	public void OnExit()
	{
		// The result goes out before ReleaseObject, because releasing destroys this object.
		SendResult(PopupResult.eResultType.Done);
		ReleaseObject();
	}
}
