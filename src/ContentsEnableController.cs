/// <summary>
/// Answers whether a content feature is switched on by sending each eContentsType value to its own
/// static check. Some checks read only a local spec flag. Others read the server-controlled
/// contents table or an event database's active flag, and trade car and grand prix require both the
/// spec flag and the event flag. The award event result check also returns false once the
/// AwardEventResult preference is 1. Any value without a case, such as MaxCount, falls through to
/// the default of true.
/// </summary>
public class ContentsEnableController
{
	public enum eContentsType
	{
		TimeAttackMode = 0,
		HurdleMode,
		GlobalRanking,
		TradeCar,
		GrandPrix,
		SendTire,
		RequestPresent,
		SendPresent,
		FriendInviteEvent,
		DummyUserList,
		RivalChaseEvent,
		GoHome,
		CharacterRewardSell,
		loginAttendEvent,
		SAJU_2014,
		LetterEvent,
		AwardEvent,
		AwardEventResult,
		AwardTop5,
		PushEquipGotya,
		Big100000000Event,
		MaxCount,
	}

	public static bool IsEanble(eContentsType etype)
	{
		bool isEnable = true;

		switch (etype)
		{
		case eContentsType.TimeAttackMode:
			isEnable = _IsEnableTimeAttackMode();
			break;
		case eContentsType.HurdleMode:
			isEnable = _IsEnableHurdleMode();
			break;
		case eContentsType.GlobalRanking:
			isEnable = _IsEnableGlobalRanking();
			break;
		case eContentsType.TradeCar:
			isEnable = _IsEnableTradeCar();
			break;
		case eContentsType.GrandPrix:
			isEnable = _IsEnableGrandPrix();
			break;
		case eContentsType.SendTire:
			isEnable = _IsEnableSendTire();
			break;
		case eContentsType.RequestPresent:
			isEnable = _IsEnableRequestPresent();
			break;
		case eContentsType.SendPresent:
			isEnable = _IsEnableSendPresent();
			break;
		case eContentsType.FriendInviteEvent:
			isEnable = _IsEnableInviteFriendEvent();
			break;
		case eContentsType.DummyUserList:
			isEnable = _IsEnableDummyUserList();
			break;
		case eContentsType.RivalChaseEvent:
			isEnable = _IsRivalChaseEvent();
			break;
		case eContentsType.GoHome:
			isEnable = _IsThanksgivingDayEvent();
			break;
		case eContentsType.CharacterRewardSell:
			isEnable = _IsCharacterRewardSell();
			break;
		case eContentsType.loginAttendEvent:
			isEnable = _IsLoginAttendEvent();
			break;
		case eContentsType.SAJU_2014:
			isEnable = _IsFortuneEvent();
			break;
		case eContentsType.LetterEvent:
			isEnable = _IsLetterEvent();
			break;
		case eContentsType.AwardEvent:
			isEnable = _IsAwardEvent();
			break;
		case eContentsType.AwardEventResult:
			isEnable = _IsAwardEventResult();
			break;
		case eContentsType.AwardTop5:
			isEnable = _IsAwardTop5();
			break;
		case eContentsType.PushEquipGotya:
			isEnable = _IsPushEquipmentGotya();
			break;
		case eContentsType.Big100000000Event:
			isEnable = _Big100000000Event();
			break;
		}

		return isEnable;
	}

	//카레이서
	protected static bool _IsEnableTimeAttackMode()
	{
		return Glocalization.instance.spec.enableTimeAttackMode;
	}

	protected static bool _IsEnableHurdleMode()
	{
		return Glocalization.instance.spec.enableHurdleMode;
	}

	protected static bool _IsEnableGlobalRanking()
	{
		return Glocalization.instance.spec.enableGlobalRanking;
	}

	//거래 캠페인
	protected static bool _IsEnableTradeCar()
	{
		if( false == Glocalization.instance.spec.enableTradeCarEvent )
			return false;
		
		return EventDataBase.instance.tradeCarDataBase.isEventActive;
	}

	//그랑프리
	protected static bool _IsEnableGrandPrix()
	{
		if( false == Glocalization.instance.spec.enableGrandPrix )
			return false;
		
		return EventDataBase.instance.grandPrixDataBase.isEventActive;
	}
	
	//나눔티켓
	protected static bool _IsEnableSendTire()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.SendTire);
	}

	//선물요청
	protected static bool _IsEnableRequestPresent()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.RequestPresent);
	}
	
	//선물보내기
	protected static bool _IsEnableSendPresent()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.SendPresent);
	}

	protected static bool _IsEnableInviteFriendEvent()
	{
		if (false == Glocalization.instance.spec.enableInviteFriendEvent)
			return false;

		return true;
	}

	protected static bool _IsEnableDummyUserList()
	{
		if (false == Glocalization.instance.spec.enableDummyUser)
			return false;

		return true;
	}

	protected static bool _IsRivalChaseEvent()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.RivalChaseEvent);
	}

	protected static bool _IsThanksgivingDayEvent()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.GoHome);
	}

	//보상팝업 5주년 기념 판매
	protected static bool _IsCharacterRewardSell()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.CharacterRewardSell);
	}

	protected static bool _IsLoginAttendEvent()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.loginAttendEvent);
	}

	//사주보기 신년운수
	protected static bool _IsFortuneEvent()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.SAJU_2014);
	}

	protected static bool _IsAwardEvent()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.AwardEvent);
	}

	protected static bool _IsLetterEvent()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.LetterEvent);
	}

	protected static bool _IsAwardEventResult()
	{
		if (1 == UnityEngine.PlayerPrefs.GetInt("AwardEventResult", 0))
			return false;

		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.AwardEventResult);
	}

	protected static bool _IsAwardTop5()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.AwardTop5);
	}

	protected static bool _IsPushEquipmentGotya()
	{
		return EventDataBase.instance.eventPushEquipmentGotya.isEventActive;
	}

	protected static bool _Big100000000Event()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.Big100000000Event);
	}
}
