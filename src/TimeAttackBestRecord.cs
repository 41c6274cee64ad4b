using UnityEngine;

/// <summary>Shows the player's best time-attack time while it is on screen.</summary>
public class TimeAttackBestRecord : MonoBehaviour
{
	public UILabel recordLabel;

	private void OnEnable()
	{
		CRSystem.RankData myRank = TimeAttackRankingDataBase.instance.GetMyRank();
		if (myRank != null && myRank.score > 0)
		{
			recordLabel.text = TimeAttackRankingDataBase.instance.GetTimeToString(myRank.score);
		}
		else
		{
			recordLabel.text = "--:--.--";
		}
	}
}
