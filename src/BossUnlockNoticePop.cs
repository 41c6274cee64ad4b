using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the total result: tells which cars the boss missions unlocked, one notice at a time.
/// </summary>
public class BossUnlockNoticePop : MonoBehaviour
{
	public UILabel noticeLabel;

	protected Queue<string> m_NoticeQueue = new Queue<string>();

	/// <summary>
	/// The key is the localization key of the unlocked car's notice.
	/// </summary>
	public void UnlockNotice(string key)
	{
		m_NoticeQueue.Enqueue(key);
		if (!gameObject.activeSelf)
		{
			ShowNext();
		}
	}

	void ShowNext()
	{
		if (m_NoticeQueue.Count == 0)
		{
			NGUITools.SetActive(gameObject, false);
			return;
		}
		NGUITools.SetActive(gameObject, true);
		noticeLabel.text = Localization.instance.Get(m_NoticeQueue.Dequeue());
	}

	void OnExit()
	{
		ShowNext();
	}
}
