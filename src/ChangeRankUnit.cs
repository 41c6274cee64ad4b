using UnityEngine;
using System.Collections;

/// <summary>
/// One side of the rank-change view (the player or the friend passed): name, rank, score, car icon,
/// grand prix grade and profile picture.
/// </summary>
public class ChangeRankUnit : MonoBehaviour
{
	public UILabel nickName;
	public UILabel rank;
	public UILabel score;
	public UILabel scoreSubject;
	public UISprite carIcon;
	public UISprite gradeSprite;
	public UITexture profileImage;

	/// <summary>
	/// The icon is the car's sprite for the class, e.g. "AVEO_C"; an unknown car shows the question
	/// mark.
	/// </summary>
	public void SetCarIcon(CarDynamicData carData, CRSystem.eCarClassType classType)
	{
		if (carData == null)
		{
			carIcon.atlas = AssetBundleManager.instance.GetResourceUIAtlas("Atlas_CarIcon", "Atlas_CarIcon");
			carIcon.spriteName = "question_car";
			return;
		}
		carIcon.atlas = AssetBundleManager.instance.GetResourceUIAtlas(carData.carIconAtlasName, carData.carIconAtlasName);
		carIcon.spriteName = carData.carName + "_" + classType.ToString();
	}

	/// <summary>
	/// Grades "001" to "003" show the grand prix marks 0 to 2; "000" or none hides the mark.
	/// </summary>
	public void SetGrade(string grade)
	{
		int gradeNo;
		bool isShow = int.TryParse(grade, out gradeNo) && gradeNo > 0;
		NGUITools.SetActive(gradeSprite.gameObject, isShow);
		if (isShow)
		{
			gradeSprite.spriteName = "PTgrandprix" + (gradeNo - 1).ToString();
		}
	}

	public void LoadProfileImage(string url)
	{
		if (string.IsNullOrEmpty(url))
		{
			return;
		}
		StartCoroutine(_LoadProfileImage(url));
	}

	IEnumerator _LoadProfileImage(string url)
	{
		WWW www = new WWW(url);
		yield return www;

		// A failed download keeps the default picture.
		if (www.error == null)
		{
			Material mat = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)"));
			mat.mainTexture = www.texture;
			profileImage.material = mat;
		}
	}
}
