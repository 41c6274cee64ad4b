/*
 * Fills the sale badge's labels with an event message, the old price, the sale price and the
 * discount percentage. It then picks the cost icon sprite by event type; SetVisible shows or hides
 * the whole badge.
 */
using UnityEngine;


public class MyCarHouseSaleMark : MonoBehaviour 
{
	/// <summary>
	/// These values index MarkLabel, so the array needs at least four labels in this order.
	/// </summary>
	public enum eMarkLabel
	{
		msgCodeLabel            =  0,
        prevValueLabel          =  1,
        saleValueLabel          =  2,
        salePercentageLabel     =  3,
        count                   =  4
	}
	
	public enum eEventState
	{
		event_ClassUp           =  0,
        event_DiscountCar       =  1,
        event_GotyaDiscount     =  2,
        count                   =  3
		
	};
	
	/// <summary>
	/// These values index CostSprite, so that array needs at least two sprites.
	/// </summary>
	public enum CostSpriteType
	{
		Gold					=	0,
		Trophy					=	1,
		MaxCount				=	2
	};
	
	public UILabel[] MarkLabel;
	public UISprite[] CostSprite = new UISprite[(int)CostSpriteType.MaxCount];
	
	

	public void Set(eEventState eventState, int PrevValue, int SaleValue, int SalePercentage)
    {
        string msg;
        // Any state other than ClassUp or DiscountCar, count included, gets the gotya message.
        if (eventState == eEventState.event_ClassUp)
            msg = string.Format(Localization.instance.Get("SaleEvent_ClassUp_Title"));
        else if (eventState == eEventState.event_DiscountCar)
            msg = string.Format(Localization.instance.Get("SaleEvent_SaleMessage"));
        else
            msg = string.Format(Localization.instance.Get("SaleEvent_GotyaMessage"));
		
        MarkLabel[(int)eMarkLabel.msgCodeLabel].text = msg;
        MarkLabel[(int)eMarkLabel.prevValueLabel].text = PrevValue.ToString();
        MarkLabel[(int)eMarkLabel.saleValueLabel].text = SaleValue.ToString();
        MarkLabel[(int)eMarkLabel.salePercentageLabel].text = SalePercentage.ToString();
		
		string spriteName = null;
		
		// ClassUp gets the add-icon sprite and the two discount events get the trophy sprite. Any
		// other value leaves spriteName null. Both cost sprites then receive that same name.
		if( eventState == eEventState.event_DiscountCar || eventState == eEventState.event_GotyaDiscount )
			spriteName = "PTTrophy";
        else if (eventState == eEventState.event_ClassUp)
            spriteName = "PTAddIcon2_02";	// 가격 원화 스프라이트 명
		
		CostSprite[ (int)CostSpriteType.Gold ].spriteName = spriteName;
		CostSprite[ (int)CostSpriteType.Trophy ].spriteName = spriteName;
	}
	
	public void SetVisible( bool visible )
	{
		NGUITools.SetActive( this.gameObject, visible );
	}
}
