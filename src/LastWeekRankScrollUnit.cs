/*
 * Fills one row of the ranking list from a CRSystem.RankData: rank number, nickname, car icon,
 * score or a no-score message, user picture, grade badge and class badge. Set is the entry point
 * and calls the other setters in turn. It keeps the RankData object it was given and writes the
 * row's rank and score back into it. The user picture downloads in a coroutine, so it can appear
 * after Set has returned.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class LastWeekRankScrollUnit : MonoBehaviour
{
	public UISprite  grandPrixRank;
	public UISprite  grandPrixPercent;
	public UISprite  carIcon;
	public UITexture userPicture;
	public UILabel   nameLabel;
	public UILabel   noScoreLebel;
	
	public SortNumericSprite scoreSprite;
	public SortNumericSprite rankSprite;


	public UISprite m_ClassSprite;

	CRSystem.RankData rankData = null;
	
	int _index;
	bool isMe = false;
	int rankNum = 0;
	string userId = "";
	int score = 0;
	Material defMaterial = null;
	/// <summary>
	/// Setting carNo writes into the stored RankData and refreshes the icon, so rankData must be
	/// set first.
	/// </summary>
	public int carNo
	{
		set
		{
			rankData.carNo = value;
			SetCarIcon();
		}
		get{ return rankData.carNo; }
	}



	void Awake()
	{
		// Keeps the prefab's material so Set can put it back before a new picture download
		// finishes.
		defMaterial = userPicture.material;
	}
	
	public void Set( CRSystem.RankData data, int idx, int rank, bool isTimeAttack )
	{
		// Passing the same RankData object again does nothing, so changes made to that object
		// afterwards are not redrawn by calling Set again.
		if( rankData == data ) { return; }
		rankData = data;
		_index = idx;
		
		isMe = data.isMe;
		rankNum = rank;
		// The shown rank replaces whatever rank the data held.
		rankData.rank = rank;
		rankSprite.SetNumericSprite( rankNum );
		nameLabel.text = data.nickname;
		userId = data.userId;
		carNo = data.carNo;



		// Runs after the car icon is set, because a score of 0 hides the icon by setting its alpha
		// to 0.
		SetScore( data.score, isTimeAttack );
		
		userPicture.enabled = true;
		// Resets to the default material, which stays in place if the URL is empty or the download
		// returns an error.
		userPicture.material = defMaterial;
		this.StartCoroutine( SetUserPicture( data ));
		
		SetGrade();
		SetClass();
	}
	
	void SetClass()
	{
		// The badge is hidden only for the Unknown class.
		m_ClassSprite.enabled = (rankData.eGlobalRankClass != GlobalRankingDefine.eClassType.Unknown) && (true);

		string prefix = "GlobalRanking_Grade_";

		// The sprite name is the prefix followed by the enum value's name.
		string assetName = prefix + rankData.eGlobalRankClass;
		m_ClassSprite.spriteName = assetName;
		
		m_ClassSprite.MakePixelPerfect();
		// This fixed scale overrides the size MakePixelPerfect set, so every badge ends up 90 by
		// 80.
		m_ClassSprite.transform.localScale = new Vector3( 90, 80, 1 );
	}




	IEnumerator SetUserPicture( CRSystem.RankData data )
	{
		while(true)
		{
			if( string.IsNullOrEmpty(data.imageUrl) ) 
			{ 
				break; 
			}

			WWW www = new WWW( data.imageUrl );
			yield return www;
			
			if( www.error == null ){
				Material mat = new Material( Shader.Find("Unlit/Transparent Colored (AlphaClip)") );
				mat.mainTexture = www.texture;
				userPicture.material = mat;
			}
		
			break;
		}
	}



	
	void SetGrade()
	{
		// Grades other than "000" to "003" leave both sprites as they were.
		if( grandPrixRank != null && grandPrixPercent != null )
		{
			if( rankData.grade == "000" )
			{
				NGUITools.SetActive( grandPrixRank.gameObject, false );
				NGUITools.SetActive( grandPrixPercent.gameObject, false );
			}
			else if (rankData.grade == "001")
			{
				NGUITools.SetActive( grandPrixRank.gameObject, true );
				grandPrixRank.spriteName = "PTgrandprix0";

				NGUITools.SetActive( grandPrixPercent.gameObject, true );
				grandPrixPercent.spriteName = "PTgrandprix00";				
			}
			else if (rankData.grade == "002")
			{
				NGUITools.SetActive( grandPrixRank.gameObject, true );
				grandPrixRank.spriteName = "PTgrandprix1";

				NGUITools.SetActive( grandPrixPercent.gameObject, true );
				grandPrixPercent.spriteName = "PTgrandprix11";				
			}
			else if (rankData.grade == "003")
			{
				NGUITools.SetActive( grandPrixRank.gameObject, true );
				grandPrixRank.spriteName = "PTgrandprix2";

				NGUITools.SetActive( grandPrixPercent.gameObject, true );
				grandPrixPercent.spriteName = "PTgrandprix22";				
			}
		}
	}
	
	public void SetCarIcon()
	{
		// A car number of -1, or one with no car data, hides the icon through alpha instead of
		// disabling it.
		if( rankData.carNo == -1 )
		{
			carIcon.alpha = 0;
			return;
		}
		
		CarDynamicData carData = CarInfoManager.instance.GetCarDataByIndex( rankData.carNo );

		if( carData == null )
		{
			carIcon.alpha = 0;
			return;
		}
		
		carIcon.alpha = 1;
		
		StringBuilder sb = new StringBuilder();
		sb.Append( carData.carName );
		sb.Append("_");
		sb.Append( rankData.carClass.ToString() );

		// The atlas is switched before the sprite name is set, so the name is looked up in this
		// car's atlas.
		SetAtlasCarIcon( carData );
		carIcon.spriteName = sb.ToString();
	}
	
	void SetAtlasCarIcon( CarDynamicData carData )
	{
		//---[ランキング画面の車アイコンを切り替える ]
		carIcon.atlas = AssetBundleManager.instance.GetResourceUIAtlas( carData.carIconAtlasName, carData.carIconAtlasName );
	}
	
	void SetScore( int score, bool isTimeAttack )
	{
		rankData.score = score;		
		
		// A score of 0 shows a text label in place of the number: the "SleepCar" text for dormant
		// users, otherwise "ReadyForDrive".
		if( rankData.score == 0 )
		{
			if( carIcon )
			{
				carIcon.alpha = 0;
			}
			
			noScoreLebel.enabled = true;

			if(rankData.isDormancy)
			{
				noScoreLebel.text = Localization.instance.Get("SleepCar");

				carIcon.alpha = 0;
			}
			else
			{
				noScoreLebel.text = Localization.instance.Get("ReadyForDrive");
			}

			NGUITools.SetActive( scoreSprite.gameObject, false );
		}
		else
		{
			NGUITools.SetActive( scoreSprite.gameObject, true );
			
			if( isTimeAttack == true )
			{
				scoreSprite.SetDateTimeSprite( rankData.score );
			}
			else
			{
				scoreSprite.SetNumericSprite( rankData.score );
			}
			
			noScoreLebel.enabled = false;
		}
	}	
}
