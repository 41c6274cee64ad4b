using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The friends the player's new total score passed, who still take boasts; OnBoast sends each of
/// them a message through the social platform.
/// </summary>
public class BoastScrollList : MonoBehaviour
{
	public GameObject boastUnit;

	protected List<CRSystem.RankData> m_BoastList = new List<CRSystem.RankData>();
	protected List<GameObject> m_RowList = new List<GameObject>();

	public void CreateBoastList()
	{
		foreach (GameObject row in m_RowList)
		{
			DestroyImmediate(row);
		}
		m_RowList.Clear();
		m_BoastList.Clear();

		// The run's new total, as the rank change shows it: the stored total is not yet updated.
		int total = CRSystem.instance.GetMyScore(Player.instance.totalResultScore);

		foreach (CRSystem.RankData data in CRSystem.instance.GetRankDataList(CRSystem.eRankType.Total))
		{
			if (data.isMe || data.boastReject || data.score >= total)
			{
				continue;
			}
			m_BoastList.Add(data);

			GameObject row = NGUITools.AddChild(gameObject, boastUnit);
			NGUITools.SetActive(row, true);
			m_RowList.Add(row);
			UILabel label = row.GetComponentInChildren<UILabel>();
			if (label != null)
			{
				label.text = data.nickname;
			}
		}
		GetComponent<UIGrid>().Reposition();
	}

	void OnBoast()
	{
		StartCoroutine(SendBoast());
	}

	IEnumerator SendBoast()
	{
		string msg = string.Format(Localization.instance.Get("BoastMessage"), SocialPlatformDataBase.instance.userData.nickName);

		foreach (CRSystem.RankData data in m_BoastList)
		{
			SocialPlatformData.SocialPlatformFriendData friendData = SocialPlatformDataBase.instance.friendDataList.GetAppFriendData(data.userId);
			if (friendData == null)
			{
				continue;
			}

			ResponseSyncReciver reciver = ResponseSyncReciver.MakeInstance();
			SocialPlatform.instance.SendMessage(reciver.responseHandle, SocialPlatformFactory.instance.CreateSendMessageData(msg, friendData));
			yield return StartCoroutine(reciver.WaitForRecive());
			reciver.DestroyInstance();
		}
		m_BoastList.Clear();
	}
}
