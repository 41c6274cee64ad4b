using UnityEngine;

/// <summary>The bumper shield on the car: one child per bumper held, shown up to the count held.</summary>
public class PlayerBumper : MonoBehaviour
{
	[System.NonSerialized] public int bumperCount;
	private bool m_IsShow = true;

	public void SetBumperCount(int count)
	{
		bumperCount = count;
		_Refresh();
	}

	/// <summary>Hidden while the bullhorn bumper stands in for it.</summary>
	public void SetShowBumper(bool show)
	{
		m_IsShow = show;
		_Refresh();
	}

	private void _Refresh()
	{
		for (int i = 0; i < transform.childCount; ++i)
		{
			NGUITools.SetActive(transform.GetChild(i).gameObject, m_IsShow && i < bumperCount);
		}
	}
}
