/*
 * Fills one ranking row from TimeAttackRankingUserData. Set only stores the data; UpdateUIAll,
 * which needs Set to be called first, writes the labels and the car icon and starts an
 * asynchronous download of the player's picture.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The content of one row of the time-attack ranking: rank, name, best time, car and picture.
/// </summary>
public class TimeAttackRankScrollUnit : MonoBehaviour
{
	public UILabel rankLabel;
	public UILabel nameLabel;
	public UILabel timeLabel;
	public UISprite carIcon;
	public UITexture userPicture;

	protected TimeAttackRankingUserData m_UserData;

	public void Set(TimeAttackRankingUserData userData)
	{
		m_UserData = userData;
	}

	public void UpdateUIAll()
	{
		CRSystem.RankData rankData = m_UserData.m_rankData;

		rankLabel.text = rankData.rank.ToString();
		nameLabel.text = rankData.nickname;
		// The score field holds the best time, and the ranking database formats it.
		timeLabel.text = TimeAttackRankingDataBase.instance.GetTimeToString(rankData.score);

		CarDynamicData carData = CarInfoManager.instance.GetCarDataByIndex(rankData.carNo);
		// Rows with an unknown car, or with a score of 0, get the question_car sprite.
		if (carData == null || rankData.score == 0)
		{
			carIcon.atlas = AssetBundleManager.instance.GetResourceUIAtlas("Atlas_CarIcon", "Atlas_CarIcon");
			carIcon.spriteName = "question_car";
		}
		else
		{
			carIcon.atlas = AssetBundleManager.instance.GetResourceUIAtlas(carData.carIconAtlasName, carData.carIconAtlasName);
			// The sprite name is the car name and the class text joined by an underscore.
			carIcon.spriteName = carData.carName + "_" + rankData.carClass.ToString();
		}

		if (!string.IsNullOrEmpty(rankData.imageUrl))
		{
			StartCoroutine(SetUserPicture(rankData.imageUrl));
		}
	}

	IEnumerator SetUserPicture(string url)
	{
		WWW www = new WWW(url);
		yield return www;

		// On a download error, the picture is left as it was.
		if (www.error == null)
		{
			Material mat = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)"));
			mat.mainTexture = www.texture;
			userPicture.material = mat;
		}
	}
}
