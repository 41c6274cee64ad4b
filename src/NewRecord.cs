using UnityEngine;

/// <summary>
/// The new record celebration: shows the record or the total record sign with fireworks, then
/// removes itself after showTime seconds.
/// </summary>
public class NewRecord : MonoBehaviour
{
	public bool m_bTotalRecord;
	public GameObject recordSign;
	public GameObject totalRecordSign;
	public float showTime = 3f;

	private void Start()
	{
		NGUITools.SetActive(recordSign, !m_bTotalRecord);
		NGUITools.SetActive(totalRecordSign, m_bTotalRecord);
		GameObject fireworks = Resources.Load("Prefabs/fireworks_2d") as GameObject;
		if (fireworks != null) NGUITools.AddChild(gameObject, fireworks);
		Destroy(gameObject, showTime);
	}
}
