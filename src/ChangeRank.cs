using UnityEngine;

/// <summary>
/// The rank-change popup of the race result: the player beside the friend just passed. OK brings
/// the result panel back and closes the popup.
/// </summary>
public class ChangeRank : MonoBehaviour
{
	public ChangeRankUnit myRank;
	public ChangeRankUnit otherRank;

	[System.NonSerialized] public Result resultObject;

	void OnOk()
	{
		if (resultObject != null)
		{
			resultObject.transform.localPosition = Vector3.zero;
		}
		Destroy(gameObject);
	}
}
