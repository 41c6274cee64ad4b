/*
 * Places markers along a horizontal ranking bar. It takes percentages for the upgrade cutoff, the
 * degrade cutoff and the player's own position, and moves the matching sprites and labels to that
 * fraction of the bar length. The bar length is read from spriteArray[3], and SetPosition and both
 * SetLabel overloads compute x the same way. SetPositionValue first reactivates every sprite and
 * label, then positions them, and the class type decides which grade label is hidden.
 */
using UnityEngine;


public class LobbyRank_GlobalRank_UIMyPosition : MonoBehaviour
{
	public UISprite[] 	spriteArray;
	public UILabel[]	labelArray;
	public UILabel[] 	gradeLabel;
	public UILabel		myCurPosLabel;
	
	public enum eGrade
	{
		Upgrade,
		Degrade,
		NotMoveGrade,
		
		MAXCOUNT,
	}
	
	public enum eObjs
	{
		UpgradeBar,
		DegradeBar,
		MyCurPos,
		
		Base_Bar,
		
		MyCurPosLabel,
		
		MAXCOUNT,
	}
	
	/// <summary>
	/// Each value is a percentage of the bar length. curVal moves both spriteArray[2] and the
	/// separate myCurPosLabel.
	/// </summary>
	public void SetPositionValue( int upgradeVal, int degradeVal, int curVal, GlobalRankingDefine.eClassType classType )
	{
		OnAllUI();
		
		SetPosition( (int)eGrade.Upgrade, upgradeVal );
		SetPosition( (int)eGrade.Degrade, degradeVal );
		SetPosition( (int)eObjs.MyCurPos, curVal );
		
		SetLabel( (int)eGrade.Upgrade, upgradeVal, classType);
		SetLabel( (int)eGrade.Degrade, degradeVal, classType );
		SetLabel( myCurPosLabel.gameObject, curVal );
	}
	
	void OnAllUI()
	{
		for( int i = 0; i < spriteArray.Length; ++i )
		{
			NGUITools.SetActive( spriteArray[i].gameObject, true );
		}
		
		for( int i = 0; i < labelArray.Length; ++i )
		{
			NGUITools.SetActive( labelArray[i].gameObject, true );
		}

		for( int i = 0; i < gradeLabel.Length; ++i )
		{
			NGUITools.SetActive( gradeLabel[i].gameObject, true );
		}
	}
	
	void SetPosition( int spriteState, int pos )
	{
		Vector3 tmpPos = new Vector3(0,0,0);
		// Index 3 matches eObjs.Base_Bar, and its y scale is used as the full bar length.
		float baseScale = spriteArray[3].transform.localScale.y;
		if(Glocalization.instance.spec.isDebugLog == true)
			Debug.Log("--------------------------------------------------------// baseScale : " + baseScale);
		
		// Turns a 0–100 value into a local x offset. For example, a bar scale of 400 and pos 25
		// give 400 / 100 × 25 = 100.
		float vPosX = (baseScale / 100.0f) * pos;
		if(Glocalization.instance.spec.isDebugLog == true)
			Debug.Log("--------------------------------------------------------// vPosX : " + vPosX);
		
		tmpPos = spriteArray[spriteState].transform.localPosition;
		spriteArray[spriteState].transform.localPosition = new Vector3( vPosX, tmpPos.y, tmpPos.z );
	}

	void SetLabel( int spriteState, int pos, GlobalRankingDefine.eClassType classType )
	{
		
		
		Vector3 tmpPos = new Vector3(0,0,0);
		float baseScale = spriteArray[3].transform.localScale.y;
		
		float vPosX = (baseScale / 100.0f) * pos;
		
		tmpPos = spriteArray[spriteState].transform.localPosition;
		
		
		// The label text shows the same number that sets its position.
		labelArray[spriteState].text =  string.Format( Localization.instance.Get("Common_Grade"), pos);
		
		labelArray[spriteState].transform.localPosition = new Vector3( vPosX, labelArray[spriteState].transform.localPosition.y, tmpPos.z );
		
		// The top class hides the upgrade labels, and Iron hides the degrade labels. In both cases the
		// third grade label takes the place of the hidden one. Any other class centres that
		// label's parent at half the bar length.
		if(classType == GlobalRankingDefine.eClassType.Legend_S)
		{
			gradeLabel[0].alpha = 0f;
			gradeLabel[2].transform.localPosition = gradeLabel[0].transform.localPosition;
			labelArray[0].alpha = 0f;
		}
		else if(classType == GlobalRankingDefine.eClassType.Iron)
		{
			gradeLabel[1].alpha = 0f;
			labelArray[1].alpha = 0f;
			gradeLabel[2].transform.localPosition = gradeLabel[1].transform.localPosition;
		}
		else
		{
			gradeLabel[2].transform.parent.transform.localPosition = new Vector3( baseScale/2, gradeLabel[2].transform.parent.transform.localPosition.y, gradeLabel[2].transform.parent.transform.localPosition.z );
		}
	}
	
	void SetLabel( GameObject obj, int pos )
	{
		Vector3 tmpPos = new Vector3(0,0,0);
		float baseScale = spriteArray[3].transform.localScale.y;
		
		float vPosX = (baseScale / 100.0f) * pos;
		
		tmpPos = obj.transform.localPosition;
		obj.transform.localPosition = new Vector3( vPosX, obj.transform.localPosition.y, tmpPos.z );
	}
}
