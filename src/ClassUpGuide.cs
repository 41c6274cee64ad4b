/*
 * Shows or hides the class-up guide's sprites and label, and when shown sets its car icon from a
 * named atlas.
 */
using UnityEngine;

using System.Text;

// 클래스업 차량안내 UI
public class ClassUpGuide : MonoBehaviour
{
	public enum eSprite
	{
		Back,
		CarIcon,
	}


	public UISprite[] sprite;
	public UILabel goodCarLabel;


	void Awake()
	{	
	}	
	
	// Use this for initialization
	void Start () 
	{
	}
	
	public void Visible(bool flag)
	{
		// Every sprite is toggled, the background included, not just the icon.
		foreach( UISprite spr in sprite )
			spr.enabled = flag;
		NGUITools.SetActive(goodCarLabel.gameObject, flag);
		
	}
	public void Visible(bool flag, string carName, CRSystem.eCarClassType classType, string atlasName)
	{
		Visible(flag);
		
		if( flag == true )
			SetCarIcon(carName, classType, atlasName);
		
	}
	
	public void SetCarIcon(string carName, CRSystem.eCarClassType classType, string atlasName)
	{	
		StringBuilder temp = new StringBuilder();
		// The sprite name is the car name, an underscore and the class enum's name, e.g. car "X"
		// with class "A" gives "X_A".
		temp.Append(carName+"_");
		temp.Append(classType.ToString());
		
		// atlasName is passed as both the bundle name and the asset name.
		sprite[ (int)eSprite.CarIcon ].atlas = AssetBundleManager.instance.GetResourceUIAtlas(atlasName, atlasName);
		sprite[ (int)eSprite.CarIcon ].spriteName = temp.ToString();
	}

}
