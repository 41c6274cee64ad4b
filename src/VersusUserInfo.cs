/*
 * Displays one player's side of the versus screen: profile picture, nickname, score, gold and a
 * victory or defeat badge. Init hides the optional parts and fills the name and picture from the
 * Total ranking. For My it uses the player's own entry and ignores accountSeq; for Other it looks
 * up accountSeq. Result, VisibleGold and VisibleScore then show the parts that VersusResult asks
 * for, and the picture downloads in a coroutine.
 */
using UnityEngine;
using System.Collections;

public class VersusUserInfo : MonoBehaviour {

	public enum eType
	{
		My,	Other,
	}
	
	UITexture kakaoPic;
	public SortNumericSprite score;
	public UILabel nickNameLabel;
	public UILabel goldLabel;
	
	public  GameObject goldInfo;
	public  UISprite resultSprite;
	
	public AudioSource sound_Win;
	public AudioSource sound_Lose;
	// Use this for initialization
	void Awake () {
		// Takes the first UITexture in this object or its children; LoadProfileImage depends on it
		// being found.
		kakaoPic = GetComponentInChildren<UITexture>();
	}
	
	void Start () {
	
	}
	
	public void UnVisibleAll(){
		NGUITools.SetActive(resultSprite.gameObject, false);
		NGUITools.SetActive(score.gameObject, false);
		NGUITools.SetActive(goldInfo, false);
	}

	public void Init(eType type, long accountSeq){
		UnVisibleAll();
		if (type == eType.My){ 
			// If no ranking entry is found, the name and picture are left as they were.
			CRSystem.RankData dt = CRSystem.instance.GetMyInfo(CRSystem.eRankType.Total);
			if (dt!=null) {
				LoadProfileImage(dt.imageUrl);
				nickNameLabel.text = dt.nickname;
			}
		}
		else {
			CRSystem.RankData dt = CRSystem.instance.GetRankInfo(CRSystem.eRankType.Total, accountSeq);
			if (dt!=null) {
				LoadProfileImage(dt.imageUrl);
				nickNameLabel.text = dt.nickname;
			}
		}
	}
	
	public void Result(bool flag){
		NGUITools.SetActive(resultSprite.gameObject, true);
		if (flag)
			{	// 승리의 VICTORY
				resultSprite.spriteName ="VSModeVictory";
				sound_Win.Play();
			} 
		else
			{  resultSprite.spriteName = "VSModeDefeat"; // 패배 DEFEAT
				sound_Lose.Play();
			}
		// Resizes the badge to the size of the newly chosen sprite.
		resultSprite.MakePixelPerfect();
	}		
	
	public void VisibleGold(bool flag, int gold){
		NGUITools.SetActive(goldInfo, flag);
		if (flag)
			goldLabel.text = gold.ToString();
	}		
	
	public void VisibleScore(bool flag,int point){		
		NGUITools.SetActive(score.gameObject, flag);
		if (flag)
			score.SetNumericSprite(point);
	}		
	
	//KaKao Image 로드 하는 곳
	public void LoadProfileImage(string url)
	{
		StartCoroutine( LoadingProfileImage(url) );
	}
	
	IEnumerator LoadingProfileImage(string url)
	{
		WWW www = new WWW( url );
		yield return www;
		
		// On a download error the picture is left unchanged; each successful load builds a new
		// unlit material.
		if( null == www.error )
		{
			Material mat = new Material(Shader.Find("Unlit/Texture"));
			mat.mainTexture = www.texture;
			kakaoPic.material = mat;
		}
	}
}
