/*
 * Builds game event logs as JSON text and posts each one to a log server as an HTTP form. One
 * shared component, kept in ms_Inst and created on first use of baseInstance, holds the server URL
 * and game code that Init reads from the server settings. The public static log methods each
 * follow the same sequence on a fresh JsonWriter: StartBodyLog opens the top-level object and
 * writes the common header, the method writes its own fields inside a nested I_LogDes object,
 * EndBodyLog writes the trailer and closes the top-level object, and SendPacket posts the finished
 * text. The two numbers passed to StartBodyLog (log id, detail id) tell the receiver what kind of
 * record it is.
 */
using System;
using UnityEngine;
using LitJson;
 
/// <summary>
/// 
///  Http 방식으로 로그 전송
///  
///  가장 일반적인 상황
/// </summary>
public class Generic_HTTP_Log : MonoBehaviour
{
    /// <summary>
    /// The single shared instance that the static log methods reach through baseInstance. Only
    /// CreateInstance assigns it; it stays null until baseInstance is first read or a subclass
    /// calls CreateInstance itself.
    /// </summary>
    protected static Generic_HTTP_Log ms_Inst;
    /// <summary>
    /// Per-instance game code that Init fills in. StartBodyLog writes it into every JSON body as
    /// I_GameCode and SendPacket sends it again as the gamecode form field.
    /// </summary>
    protected string m_GameCode;
    /// <summary>
    /// Static target URL for SendPacket. It is null until Init runs, and each Init call overwrites
    /// it for all instances because it is static.
    /// </summary>
    protected static string logUrl = null;

    /// <summary>
    /// Order matters here: the GameObject is made persistent before the component is added, and
    /// Init runs before the method returns, so gameCode and logUrl are set before any log is
    /// written. A second call makes another GameObject and points ms_Inst at the new component;
    /// this method does not destroy the earlier one.
    /// </summary>
    protected static InstanceT CreateInstance<InstanceT>() where InstanceT : Generic_HTTP_Log
    {
        GameObject obj = new GameObject("_HTTP_Log_Object");
        // Keeps the log object alive across scene loads. Without it a scene change would destroy
        // the component, ms_Inst would then compare equal to null under Unity's == rules, and the
        // next baseInstance read would build a new object.
        DontDestroyOnLoad(obj);
        // AddComponent creates the requested subclass, and the reference is stored as the base
        // type so the static methods can share it.
        ms_Inst = obj.AddComponent<InstanceT>() as Generic_HTTP_Log;
        // Init must run here and not later, because SendPacket reads logUrl and gameCode and would
        // otherwise post with null values.
        ms_Inst.Init();

        return ms_Inst as InstanceT;
    }

    public static HTTP_Log baseInstance
    {
        get {
            // Unity's == also reports a destroyed component as null, so this check also rebuilds
            // the object if it was destroyed.
            if (ms_Inst == null)
                CreateInstance<HTTP_Log>();

            // The as cast requires ms_Inst to be an HTTP_Log or a type derived from it. If a
            // subclass was created through CreateInstance with some other type, this returns null
            // and the log methods that call baseInstance.StartBodyLog would throw.
            return ms_Inst as HTTP_Log;
        }
    }

    /// <summary>
    /// Plain wrapper over m_GameCode; it adds no checks, so whatever Init assigns, including null,
    /// is what gets logged.
    /// </summary>
    protected string gameCode
    {
        get { return m_GameCode; }
        set { m_GameCode = value; }

    }

    protected string userId
    {
        // Read live on every call rather than cached, so each log carries the user ID that the
        // user data holds at the moment the log is built.
        get { return SocialPlatformDataBase.instance.userData.gameServerUserID; }
    }

    /// <summary>
    /// Virtual so a subclass can change where logs go. An override that skips base.Init leaves
    /// logUrl and gameCode unset unless it assigns them itself.
    /// </summary>
    public virtual void Init()
    {
        // Because logUrl is static, this assignment changes the destination for every instance,
        // not only this one.
        logUrl = Glocalization.instance.server.logServerIP;

        gameCode = Glocalization.instance.server.logGameCode;
    }

	//==========================================
	// Communication
	//==========================================
	void SendPacket(string data)
	{
        // This check runs after the caller has already built the full JSON, so turning logging off
        // stops only the network request, not the work of building the body.
        if (!Glocalization.instance.system.enableSendGameLog)
            return;

		// WWWForm encodes its fields as a URL-encoded form, so the whole JSON body travels as one
		// encoded field value.
		WWWForm form = new WWWForm();
		// Sets the content type explicitly to match the form encoding that the fields use.
		form.headers["Content-Type"] = "application/x-www-form-urlencoded";		
		// A fixed destination field is sent with every request, followed by the game code and the
		// JSON body, in that order.
		form.AddField("destination", "fenreto.mobile.gameLog");		
		form.AddField("gamecode", gameCode);
		form.AddField("body", data);
		// Passing a form makes this WWW a POST that starts as soon as it is constructed. The
		// method returns without waiting or yielding on it, so nothing here reads the response or
		// an error.
		WWW www = new WWW(logUrl, form);
	}

    /// <summary>
    /// Opens the top-level JSON object and leaves it open. The caller must write I_LogDes next and
    /// then call EndBodyLog, which closes the object. For example, LogIn passes (1, 1), giving a
    /// body that starts with I_GameCode, I_LogId 1 and I_LogDetailId 1, followed by the user and
    /// account fields.
    /// </summary>
    protected virtual void StartBodyLog(JsonWriter writer, int logID, int LogDetailID)
    {
        //Start 
        writer.WriteObjectStart();

        writer.WritePropertyName("I_GameCode");
        writer.Write(gameCode);

        writer.WritePropertyName("I_LogId");
        writer.Write(logID);

        writer.WritePropertyName("I_LogDetailId");
        writer.Write(LogDetailID);

        writer.WritePropertyName("I_ChannelUserId");
        // userId reads no instance state, so reading it through baseInstance gives the same value
        // as this.userId. Reading baseInstance also creates the shared instance if none exists
        // yet.
        writer.Write(Generic_HTTP_Log.baseInstance.userId);

        writer.WritePropertyName("I_PCSeq");
        // The account sequence is read from HTTP.instance when the log is built, so a log written
        // before that value is set carries whatever the field holds at that moment.
        writer.Write(HTTP.instance.accountSeq);
    }

    /// <summary>
    /// Writes the trailer fields into the still-open top-level object and then closes it. It must
    /// follow the caller's WriteObjectEnd for I_LogDes; otherwise these fields would land inside
    /// the nested object.
    /// </summary>
    protected virtual void EndBodyLog(JsonWriter writer)
    {
        //End
        writer.WritePropertyName("I_ConnectIP");
        // Always the number 0 rather than an actual address, so every log carries the same
        // I_ConnectIP value.
        writer.Write(0);

        writer.WritePropertyName("I_Position");
        // This is a type test on the platform object. Any platform object that is not
        // OSPlatform_IOS, not only the Android one, takes the else branch.
        if (OSPlatform.instance is OSPlatform_IOS)
            writer.Write("002");    //IOS
        else
            writer.Write("001");    //Android ( OSPlatform_Android )

        // Closes the object that StartBodyLog opened. Only after this does writer.ToString()
        // return complete JSON.
        writer.WriteObjectEnd();
    }

    /// <summary>
    /// 로그인정보
    /// </summary>
    public static void LogIn(long gold, long tireCount, long trophy)
    {
        // Login log, id pair (1, 1). The body holds the time of the call and the gold, tire and
        // trophy counts passed in.
        DateTime now = new DateTime();
        now = DateTime.Now;

        // Printing the time with ToString and parsing it back with ToDateTime drops the fractional
        // seconds, because the default format stops at seconds. The format string then gives 14
        // digits: 4 for the year and 2 each for month, day, hour, minute and second. The round
        // trip relies on the current culture being able to parse its own output.
        string strNowTime = string.Format("{0:yyyyMMddHHmmss}", System.Convert.ToDateTime(now.ToString()));

        JsonWriter writer = new JsonWriter();
        // The detail id is the only part of the header that separates this record from LogOut,
        // which uses (1, 2).
        baseInstance.StartBodyLog(writer, 1, 1);

        writer.WritePropertyName("I_LogDes");
        // Event-specific fields go in this nested object; the shared header and trailer fields
        // stay at the top level.
        writer.WriteObjectStart();

        writer.WritePropertyName("LoginDateTime");
        writer.Write(strNowTime);

        writer.WritePropertyName("Gold");
        writer.Write(gold);

        writer.WritePropertyName("Tire");
        writer.Write(tireCount);

        writer.WritePropertyName("Trophy");
        writer.Write(trophy);

        // Closing I_LogDes first matters: EndBodyLog writes I_ConnectIP and I_Position into
        // whichever object is currently open.
        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        // ToString returns the JSON text built so far, which SendPacket puts into the body form
        // field.
        baseInstance.SendPacket(writer.ToString());
    }

    public static void LogOut(long gold, long tireCount, long trophy)
    {
        // Logout log, id pair (1, 2). It has the same field layout as LogIn, except that the time
        // key is LogoutDateTime.
        DateTime now = new DateTime();
        now = DateTime.Now;

        // Same 14-digit timestamp as LogIn, with the fractional seconds removed by the
        // culture-dependent round trip.
        string strNowTime = string.Format("{0:yyyyMMddHHmmss}", System.Convert.ToDateTime(now.ToString()));

        JsonWriter writer = new JsonWriter();
        baseInstance.StartBodyLog(writer, 1, 2);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("LogoutDateTime");
        writer.Write(strNowTime);

        writer.WritePropertyName("Gold");
        writer.Write(gold);

        writer.WritePropertyName("Tire");
        writer.Write(tireCount);

        writer.WritePropertyName("Trophy");
        writer.Write(trophy);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 선물 수락/거절
    /// </summary>
    /// <param name="receiveFlag">Y:수락  N:거절</param>
    public static void PresentReceive(bool receiveFlag)
    {
        // Id pair (1, 4). receiveFlag is written as a JSON boolean true or false, not as the Y/N
        // strings that Chance and EquipSkill produce.
        JsonWriter writer = new JsonWriter();
        baseInstance.StartBodyLog(writer, 1, 4);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("ReceiveFlag");
        writer.Write(receiveFlag);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 차량찬스 구매
    /// 차량 No(index +1)
    /// 등급, 사용된 트로피, 남은 트로피
    /// 찬스 팝업창을 거쳐간 차량추점만 로그 수집
    /// 찬스구매
    /// </summary>
    public static void CarChanceBuy(long carNo, string classIvalue, long useTrophy, long remainTrophy)
    {
        JsonWriter writer = new JsonWriter();

        // Car chance purchase, id pair (5, 6). Class, used trophies and remaining trophies are
        // written exactly as passed in.
        baseInstance.StartBodyLog(writer, 5, 6);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("CarNo");
        // The car index is shifted to a one-based number: index 0 is logged as 1, index 7 as 8.
        // The other car methods here that write CarNo do the same.
        writer.Write(carNo + 1);

        writer.WritePropertyName("ClassIvalue");
        writer.Write(classIvalue);

        writer.WritePropertyName("UseTrophy");
        writer.Write(useTrophy);

        writer.WritePropertyName("RemainTrophy");
        writer.Write(remainTrophy);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    ////////////////////////////////////////////
    // 동적이벤트
    /////////////////////////////////////////////

    /// <summary>
    ///  동적 이벤트 29 : GV3:이전차량 Day1~4 네번째 스테이지 클리어 보상 (5000트로피) 2013.09.06
    ///  동적 이벤트 30 : GV3:이전차량 Day5 대상점 보상 (20000트로피) 2013.09.06
    /// </summary>
    public static void EventMoneyGive(string eventCD, long trophy, long goldAmt, long tireCnt)
    {
        JsonWriter writer = new JsonWriter();

        // (13, 2) is shared by four event reward methods, so the EventCD value is what tells their
        // records apart.
        baseInstance.StartBodyLog(writer, 13, 2);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("EventCD");
        writer.Write(eventCD);

        // The key is spelled Trohpy, which differs from the Trophy key that other logs use. A
        // receiver matches on the exact spelling, so renaming it changes the field the server
        // receives.
        writer.WritePropertyName("Trohpy");
        writer.Write(trophy);

        writer.WritePropertyName("Gold");
        writer.Write(goldAmt);

        writer.WritePropertyName("Tire");
        writer.Write(tireCnt);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    public static void EventGlobalRankRulletReward(string eventCD,
        int usePoint, int productNo,
        int getGold, int getTrophy)
    {
        JsonWriter writer = new JsonWriter();

        // Same (13, 2) pair as EventMoneyGive. Fields that do not apply to this reward are filled
        // with 0, so the body has the same key set as EventGlobalRankLastWeekReward plus UsePoint
        // and ProductNo.
        baseInstance.StartBodyLog(writer, 13, 2);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("EventCD");
        writer.Write(eventCD);

        writer.WritePropertyName("Trohpy");
        // getTrophy goes under the Trohpy spelling, the same key the other (13, 2) event logs use.
        writer.Write(getTrophy);

        writer.WritePropertyName("Gold");
        writer.Write(getGold);

        writer.WritePropertyName("Tire");
        // The zero-filled keys from Tire through Point keep the record shape uniform with the
        // other rank event logs rather than carrying data.
        writer.Write(0);

        writer.WritePropertyName("CarNo");
        writer.Write(0);

        writer.WritePropertyName("TotalPresentScore");
        writer.Write(0);

        writer.WritePropertyName("PreClass");
        writer.Write(0);

        writer.WritePropertyName("AfterClass");
        writer.Write(0);

        writer.WritePropertyName("Point");
        writer.Write(0);

        writer.WritePropertyName("UsePoint");
        // UsePoint and ProductNo appear only in this event log; the other (13, 2) methods do not
        // write them.
        writer.Write(usePoint);

        writer.WritePropertyName("ProductNo");
        writer.Write(productNo);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 이벤트 31.GV3_주간전체 1위 보상 로그.2013.09.26
    /// </summary>
    public static void EventGlobalRankLastWeekReward(string eventCD,
        int prevClass, int afterClass, int point)
    {
        JsonWriter writer = new JsonWriter();

        // Weekly top rank reward, sharing (13, 2). Only the class change and point carry data; the
        // reward amounts are written as 0.
        baseInstance.StartBodyLog(writer, 13, 2);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("EventCD");
        writer.Write(eventCD);

        writer.WritePropertyName("Trohpy");
        // Trophy, gold, tire, car and present score are fixed at 0, so this record is identified
        // by EventCD together with PreClass, AfterClass and Point.
        writer.Write(0);

        writer.WritePropertyName("Gold");
        writer.Write(0);

        writer.WritePropertyName("Tire");
        writer.Write(0);

        writer.WritePropertyName("CarNo");
        writer.Write(0);

        writer.WritePropertyName("TotalPresentScore");
        writer.Write(0);

        writer.WritePropertyName("PreClass");
        // The prevClass parameter is logged under the key PreClass.
        writer.Write(prevClass);

        writer.WritePropertyName("AfterClass");
        writer.Write(afterClass);

        writer.WritePropertyName("Point");
        writer.Write(point);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 출금
    /// </summary>
    public static void WithDrawal(long gold, long tire, long trophy)
    {
        DateTime now = new DateTime();
        now = DateTime.Now;

        // Withdrawal log, id pair (1, 6). It uses the same 14-digit timestamp construction as
        // LogIn, unlike WithDrawalCancel, which writes a culture-formatted string.
        string strNowTime = string.Format("{0:yyyyMMddHHmmss}", System.Convert.ToDateTime(now.ToString()));

        JsonWriter writer = new JsonWriter();
        baseInstance.StartBodyLog(writer, 1, 6);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("WithdrawalDateTime");
        writer.Write(strNowTime);

        writer.WritePropertyName("Gold");
        writer.Write(gold);

        writer.WritePropertyName("Tire");
        writer.Write(tire);

        writer.WritePropertyName("Trophy");
        writer.Write(trophy);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }
	
	/// <summary>
	/// 트로피/다이아 충전
	/// </summary>
    public static void TrophyCharge(string chargeType, string payAmount, long trophy, long remainTrophy)
    {
        JsonWriter writer = new JsonWriter();
        // Charge log, id pair (2, 1). payAmount is a string, so it is written as a JSON string,
        // not a number.
        baseInstance.StartBodyLog(writer, 2, 1);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("ChargeType");
        writer.Write(chargeType);

        writer.WritePropertyName("PayAmount");
        // PresentTrophy writes the same PayAmount key from a long, so the JSON type of this field
        // depends on which method wrote it.
        writer.Write(payAmount);

        writer.WritePropertyName("Trophy");
        writer.Write(trophy);

        writer.WritePropertyName("RemainTrophy");
        writer.Write(remainTrophy);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }
	
	/// <summary>
	/// 친구 초대
	/// </summary>
    public static void InviteFriend(string userId)
    {
        JsonWriter writer = new JsonWriter();
        // Id pair (3, 1). The userId parameter is the invited user and goes into I_LogDes, while
        // the sender's own ID is already in the header as I_ChannelUserId.
        baseInstance.StartBodyLog(writer, 3, 1);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("InviteChannelUserID");
        writer.Write(userId);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }
	
	/// <summary>
	/// 연료 받기
	/// </summary>
    public static void ReceiveTire(string userId)
    {
        JsonWriter writer = new JsonWriter();
        // Id pair (4, 1). The given ID is written as a JSON string under ReceiveChannelUserID.
        baseInstance.StartBodyLog(writer, 4, 1);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("ReceiveChannelUserID");
        writer.Write(userId);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }
	
	/// <summary>
	/// 연료 충전
	/// </summary>
    public static void TireCharge(string chargeTypeName, long tireCount, long useTrophy, long remainTrophy, long remainTire)
    {
        JsonWriter writer = new JsonWriter();
        // Tire charge, id pair (4, 2). All five values are written exactly as passed; nothing here
        // checks that the remaining counts match the used amounts.
        baseInstance.StartBodyLog(writer, 4, 2);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("TireChargeType");
        writer.Write(chargeTypeName);

        writer.WritePropertyName("ChargeTire");
        writer.Write(tireCount);

        writer.WritePropertyName("UseTrophy");
        writer.Write(useTrophy);

        writer.WritePropertyName("RemainTrophy");
        writer.Write(remainTrophy);

        writer.WritePropertyName("RemainTire");
        writer.Write(remainTire);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }
	
	/// <summary>
	/// 차량 구매
	/// </summary>
    public static void BuyCar(long carNo, long useGold, long remainGold)
    {
        JsonWriter writer = new JsonWriter();
        // Car purchase with gold, id pair (5, 1).
        baseInstance.StartBodyLog(writer, 5, 1);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("CarNo");
        writer.Write(carNo + 1);

        writer.WritePropertyName("UseGold");
        writer.Write(useGold);

        writer.WritePropertyName("RemainGold");
        writer.Write(remainGold);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

	/// <summary>
	/// 차량 업그레이드
	/// </summary>
    public static void UpgradeCar(long carNo, string carClass, long useGold, long remainGold)
    {
        JsonWriter writer = new JsonWriter();
        // Car upgrade, id pair (5, 2). The class string goes under ClassIvalue, with a lowercase
        // v; TuneCar uses ClassIValue.
        baseInstance.StartBodyLog(writer, 5, 2);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("CarNo");
        writer.Write(carNo + 1);

        writer.WritePropertyName("ClassIvalue");
        writer.Write(carClass);

        writer.WritePropertyName("UseGold");
        writer.Write(useGold);

        writer.WritePropertyName("RemainGold");
        writer.Write(remainGold);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }
	
	/// <summary>
	/// 차량 구매(직거래)
	/// </summary>
    public static void TradeBuyCar(long carNo, string carClass, int accelLevel, int speedLevel, int oilLevel, long buycarNo, long useTrophy, long remainTrophy)
    {
        JsonWriter writer = new JsonWriter();
        // Direct trade purchase, id pair (5, 7). The three stat levels are logged raw, without the
        // one-based shift that the car numbers get.
        baseInstance.StartBodyLog(writer, 5, 7);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("CarNo");
        writer.Write(carNo + 1);

        writer.WritePropertyName("ClassIvalue");
        writer.Write(carClass);

        writer.WritePropertyName("AccelLevelIValue");
        writer.Write(accelLevel);

        writer.WritePropertyName("SpeedLevelIValue");
        writer.Write(speedLevel);

        writer.WritePropertyName("FuelCostLevelIValue");
        writer.Write(oilLevel);

        // The bought car goes under its own name, one-based like CarNo.
        writer.WritePropertyName("BuyCarNo");
        writer.Write(buycarNo + 1);

        writer.WritePropertyName("UseTrophy");
        writer.Write(useTrophy);

        writer.WritePropertyName("RemainTrophy");
        writer.Write(remainTrophy);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }
	
	/// <summary>
	/// 복권으로 차량 획득
	/// </summary>
    public static void UnlockBuyCar(int missionNo, long carNo, long useTrophy, long remainTrophy)
    {
        JsonWriter writer = new JsonWriter();
        // Car gained by lottery, id pair (5, 3). missionNo is written unchanged, while carNo is
        // shifted up by one.
        baseInstance.StartBodyLog(writer, 5, 3);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("MissionNo");
        writer.Write(missionNo);

        writer.WritePropertyName("CarNo");
        writer.Write(carNo + 1);

        writer.WritePropertyName("UseTrophy");
        writer.Write(useTrophy);

        writer.WritePropertyName("RemainTrophy");
        writer.Write(remainTrophy);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 경기 시작
    /// </summary>
    public static void RacingStart(long driverNo, long carNo, long remainGold, long remainTire, string itemList, string raceMode)
    {
        JsonWriter writer = new JsonWriter();
        // Race start, id pair (6, 1). Both the driver and the car index are shifted to one-based
        // numbers: driver index 2 becomes 3.
        baseInstance.StartBodyLog(writer, 6, 1);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("Driver");
        writer.Write(driverNo + 1);

        writer.WritePropertyName("Car");
        writer.Write(carNo + 1);

        writer.WritePropertyName("RemainGold");
        writer.Write(remainGold);

        writer.WritePropertyName("RemainTire");
        writer.Write(remainTire);

        writer.WritePropertyName("ItemUseList");
        writer.Write(itemList);

        writer.WritePropertyName("RaceMode");
        writer.Write(raceMode);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 경기 끝(PvP)
    /// </summary>
    public static void RacingEnd(long driverNo, long carNo, long gold, long distance, long maxSpeed, string racingTime, long remainGold,
        long maxCombo, long destroyCarCnt, long point, string itemUseList, string classIvalue, string match, long matchChannelUserId,
        string matchSR, long matchSeq, string gamePlayType, string raceMode, long jewelryCombo, long rivalSuccCnt)
    {
        JsonWriter writer = new JsonWriter();
        // Race end against another player, id pair (6, 2). This 20-parameter overload differs from
        // the 18-parameter NPC overload only by the matchSR and matchSeq fields, and the argument
        // count picks which one runs.
        baseInstance.StartBodyLog(writer, 6, 2);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("Driver");
        writer.Write(driverNo + 1);

        writer.WritePropertyName("Car");
        writer.Write(carNo + 1);

        writer.WritePropertyName("Gold");
        writer.Write(gold);

        writer.WritePropertyName("Distance");
        writer.Write(distance);

        writer.WritePropertyName("MaxSpeed");
        writer.Write(maxSpeed);

        writer.WritePropertyName("RacingTime");
        writer.Write(racingTime);

        writer.WritePropertyName("RemainGold");
        writer.Write(remainGold);

        writer.WritePropertyName("MaxCombo");
        writer.Write(maxCombo);

        // The key is spelled DestoryCarCnt here and in the NPC overload, but DestroyCarCnt in
        // GrandPrize, so the same count reaches the receiver under two different names.
        writer.WritePropertyName("DestoryCarCnt");
        writer.Write(destroyCarCnt);

        writer.WritePropertyName("Point");
        writer.Write(point);

        writer.WritePropertyName("ItemUseList");
        writer.Write(itemUseList);

        writer.WritePropertyName("ClassIvalue");
        writer.Write(classIvalue);

        writer.WritePropertyName("Match");
        writer.Write(match);

        writer.WritePropertyName("MatchChannelUserId");
        // matchChannelUserId is a long here, so it is written as a JSON number. MatchWinGold
        // writes the same key from a string.
        writer.Write(matchChannelUserId);

        // MatchSR and MatchSeq are the only fields this overload has that the NPC overload lacks.
        writer.WritePropertyName("MatchSR");
        writer.Write(matchSR);

        writer.WritePropertyName("MatchSeq");
        writer.Write(matchSeq);

        writer.WritePropertyName("GamePlayType");
        writer.Write(gamePlayType);

        writer.WritePropertyName("RaceMode");
        writer.Write(raceMode);

        writer.WritePropertyName("JewelryCombo");
        writer.Write(jewelryCombo);

        writer.WritePropertyName("RivalSuccCnt");
        writer.Write(rivalSuccCnt);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 경기 끝(NPC)
    /// </summary>
    public static void RacingEnd(long driverNo, long carNo, long gold, long distance, long maxSpeed, string racingTime, long remainGold,
        long maxCombo, long destroyCarCnt, long point, string itemUseList, string classIvalue, string match, long matchChannelUserId,
        string gamePlayType, string raceMode, long jewelryCombo, long rivalSuccCnt)
    {
        JsonWriter writer = new JsonWriter();
        // Race end against an NPC. It uses the same (6, 2) pair as the player overload, so a
        // receiver can tell them apart only by the missing MatchSR and MatchSeq keys.
        baseInstance.StartBodyLog(writer, 6, 2);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("Driver");
        writer.Write(driverNo + 1);

        writer.WritePropertyName("Car");
        writer.Write(carNo + 1);

        writer.WritePropertyName("Gold");
        writer.Write(gold);

        writer.WritePropertyName("Distance");
        writer.Write(distance);

        writer.WritePropertyName("MaxSpeed");
        writer.Write(maxSpeed);

        writer.WritePropertyName("RacingTime");
        writer.Write(racingTime);

        writer.WritePropertyName("RemainGold");
        writer.Write(remainGold);

        writer.WritePropertyName("MaxCombo");
        writer.Write(maxCombo);

        writer.WritePropertyName("DestoryCarCnt");
        writer.Write(destroyCarCnt);

        writer.WritePropertyName("Point");
        writer.Write(point);

        writer.WritePropertyName("ItemUseList");
        writer.Write(itemUseList);

        writer.WritePropertyName("ClassIvalue");
        writer.Write(classIvalue);

        writer.WritePropertyName("Match");
        writer.Write(match);

        writer.WritePropertyName("MatchChannelUserId");
        writer.Write(matchChannelUserId);

        writer.WritePropertyName("GamePlayType");
        writer.Write(gamePlayType);

        writer.WritePropertyName("RaceMode");
        writer.Write(raceMode);

        writer.WritePropertyName("JewelryCombo");
        writer.Write(jewelryCombo);

        writer.WritePropertyName("RivalSuccCnt");
        writer.Write(rivalSuccCnt);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 아이템 재구매
    /// </summary>
    public static void ItemRebuy(int preItem, int afterItem, long useGold, long remainGold)
    {
        JsonWriter writer = new JsonWriter();
        // Item rebuy, id pair (7, 4). Item codes are written as given, without the one-based
        // shift.
        baseInstance.StartBodyLog(writer, 7, 4);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("PreItem");
        writer.Write(preItem);

        writer.WritePropertyName("AfterItem");
        writer.Write(afterItem);

        writer.WritePropertyName("UseGold");
        writer.Write(useGold);

        writer.WritePropertyName("RemainGold");
        writer.Write(remainGold);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 매칭전(대전)승리 골드
    /// </summary>
    public static void MatchWinGold(string rewardRate, long gold, string matchChannelUserId, long matchSeq)
    {
        JsonWriter writer = new JsonWriter();
        // Match win gold, id pair (9, 3). rewardRate and matchChannelUserId are strings here, so
        // both are written as JSON strings.
        baseInstance.StartBodyLog(writer, 9, 3);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("RewardRate");
        writer.Write(rewardRate);

        writer.WritePropertyName("Gold");
        writer.Write(gold);

        writer.WritePropertyName("MatchChannelUserId");
        writer.Write(matchChannelUserId);

        writer.WritePropertyName("MatchSeq");
        writer.Write(matchSeq);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 매칭전(대전)패배 골드
    /// </summary>
    public static void MatchLoseGold(long gold, string matchChannelUserId, long matchSeq)
    {
        JsonWriter writer = new JsonWriter();
        // Match loss gold, id pair (9, 4). It has the same fields as MatchWinGold except
        // RewardRate.
        baseInstance.StartBodyLog(writer, 9, 4);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("Gold");
        writer.Write(gold);

        writer.WritePropertyName("MatchChannelUserId");
        writer.Write(matchChannelUserId);

        writer.WritePropertyName("MatchSeq");
        writer.Write(matchSeq);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 레이싱 상금 획득
    /// </summary>
    public static void GrandPrize(long driverNum, long carNum, long gold, long distance, long maxSpeed, string racingTime, long remainGold, 
        long maxCombo, long destroyCarCnt, long point, string itemUseList, string classIvalue, string match, long matchChannelUserId,
        string matchSR, long matchSeq, string gamePlayType, long trophyCnt)
    {
        JsonWriter writer = new JsonWriter();
        // Race prize, id pair (11, 1). The fields follow the player RacingEnd layout without
        // RaceMode, JewelryCombo and RivalSuccCnt, and with Trophy added at the end.
        baseInstance.StartBodyLog(writer, 11, 1);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();
        writer.WritePropertyName("Driver");
        // Driver and car indexes are shifted to one-based numbers, as in RacingEnd.
        writer.Write(driverNum + 1);

        writer.WritePropertyName("Car");
        writer.Write(carNum + 1);

        writer.WritePropertyName("Gold");
        writer.Write(gold);

        writer.WritePropertyName("Distance");
        writer.Write(distance);

        writer.WritePropertyName("MaxSpeed");
        writer.Write(maxSpeed);

        writer.WritePropertyName("RacingTime");
        writer.Write(racingTime);

        writer.WritePropertyName("RemainGold");
        writer.Write(remainGold);

        writer.WritePropertyName("MaxCombo");
        writer.Write(maxCombo);

        // This method spells the key DestroyCarCnt, unlike the DestoryCarCnt used by both
        // RacingEnd overloads.
        writer.WritePropertyName("DestroyCarCnt");
        writer.Write(destroyCarCnt);

        writer.WritePropertyName("Point");
        writer.Write(point);

        writer.WritePropertyName("ItemUseList");
        writer.Write(itemUseList);

        writer.WritePropertyName("ClassIvalue");
        writer.Write(classIvalue);

        writer.WritePropertyName("Match");
        writer.Write(match);

        writer.WritePropertyName("MatchChannelUserId");
        writer.Write(matchChannelUserId);

        writer.WritePropertyName("MatchSR");
        writer.Write(matchSR);

        writer.WritePropertyName("MatchSeq");
        writer.Write(matchSeq);

        writer.WritePropertyName("GamePlayType");
        writer.Write(gamePlayType);

        writer.WritePropertyName("Trophy");
        writer.Write(trophyCnt);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 아이템 구매
    /// </summary>
    public static void ItemBuy(int itemCode, long useGold, long remainGold)
    {
        JsonWriter writer = new JsonWriter();
        // Item purchase, id pair (7, 1). BuyUseItem writes the same three keys under detail id 3.
        baseInstance.StartBodyLog(writer, 7, 1);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("Item");
        writer.Write(itemCode);

        writer.WritePropertyName("UseGold");
        writer.Write(useGold);

        writer.WritePropertyName("RemainGold");
        writer.Write(remainGold);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 주간랭킹시스템 : 주간랭킹보상
    /// </summary>
    public static void WeekRankReward(string week, int rank, long gold)
    {
        JsonWriter writer = new JsonWriter();
        // Weekly rank reward, id pair (9, 5). The week string and the rank are written as given.
        baseInstance.StartBodyLog(writer, 9, 5);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("Week");
        writer.Write(week);

        writer.WritePropertyName("Rank");
        writer.Write(rank);

        writer.WritePropertyName("Gold");
        writer.Write(gold);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 아이템 사용
    /// </summary>
    public static void ItemUse(int itemCode)
    {
        JsonWriter writer = new JsonWriter();
        // Item use, id pair (7, 2). Only the item code is recorded.
        baseInstance.StartBodyLog(writer, 7, 2);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("Item");
        writer.Write(itemCode);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 드라이버 구매
    /// </summary>
    public static void DriverBuy(int driverNo, long useTrophy, long remainTrophy)
    {
        JsonWriter writer = new JsonWriter();
        // Driver purchase, id pair (8, 1). The driver index is shifted to one-based: index 0 is
        // logged as 1.
        baseInstance.StartBodyLog(writer, 8, 1);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("DriverNo");
        writer.Write(driverNo + 1);

        writer.WritePropertyName("UseTrophy");
        writer.Write(useTrophy);

        writer.WritePropertyName("RemainTrophy");
        writer.Write(remainTrophy);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 골드 교환권
    /// </summary>
    public static void GoldExchange(long gold, long useTrophy, long remainTrophy, long remainGold)
    {
        JsonWriter writer = new JsonWriter();
        // Gold exchange, id pair (9, 1). The four amounts are written exactly as passed.
        baseInstance.StartBodyLog(writer, 9, 1);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("Gold");
        writer.Write(gold);

        writer.WritePropertyName("UseTrophy");
        writer.Write(useTrophy);

        writer.WritePropertyName("RemainTrophy");
        writer.Write(remainTrophy);

        writer.WritePropertyName("RemainGold");
        writer.Write(remainGold);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 차량 튜닝
    /// </summary>
    public static void TuneCar(long carNo, int accellevel, int speedLevel, int oilLevel, long useGold, long remainGold, string classType, int tuneType)
    {
        JsonWriter writer = new JsonWriter();
        // Car tuning, id pair (5, 4). The stat levels and tuneType are written raw; only the car
        // index is shifted by one.
        baseInstance.StartBodyLog(writer, 5, 4);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("CarNo");
        writer.Write(carNo + 1);

        writer.WritePropertyName("AccelLevelIValue");
        writer.Write(accellevel);

        writer.WritePropertyName("SpeedLevelIValue");
        writer.Write(speedLevel);

        writer.WritePropertyName("FuelCostLevelIValue");
        writer.Write(oilLevel);

        writer.WritePropertyName("UseGold");
        writer.Write(useGold);

        writer.WritePropertyName("RemainGold");
        writer.Write(remainGold);

        // The key is ClassIValue with a capital V, while the other car logs use ClassIvalue, so
        // the receiver gets two different key names for the car class.
        writer.WritePropertyName("ClassIValue");
        writer.Write(classType);

        writer.WritePropertyName("TunningType");
        writer.Write(tuneType);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 찬스 획득
    /// </summary>
    /// <param name="DriverNo">팀정보</param>
    /// <param name="ItemNo">아이템 번호</param>
    /// <param name="UseGold">얻은 골드 수</param>
    /// <param name="RemainGold">남은 골드수</param>
    /// <param name="Retry">크레딧 리트라이 여부</param>
    /// <param name="Type">1:pvp 2:npc 3:matching</param>
    public static void Chance(long DriverNo, int ItemNo, long UseGold, long RemainGold, bool Retry, int Type = 1)
    {
        JsonWriter writer = new JsonWriter();
        // Chance log, id pair (15, 1). Type defaults to 1 when the caller leaves it out.
        baseInstance.StartBodyLog(writer, 15, 1);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("DriverNo");
        // DriverNo is shifted to one-based like the other driver fields; ItemNo is left unchanged.
        writer.Write(DriverNo + 1);

        writer.WritePropertyName("ItemNo");
        writer.Write(ItemNo);//Chance Item No

        writer.WritePropertyName("UseGold");
        writer.Write(UseGold);

        writer.WritePropertyName("RemainGold");
        writer.Write(RemainGold);

        writer.WritePropertyName("Retry");
        // The bool is turned into the string "Y" or "N", so this field is text rather than a JSON
        // boolean.
        writer.Write(Retry ? "Y" : "N");

        writer.WritePropertyName("Type");
        writer.Write(Type);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }
    /// <summary>
    /// 선물 획득
    /// </summary>
    /// <param name="senderAccountSeq">전송자 accountSeq</param>
    /// <param name="presentSeq">선물 시퀀스</param>
    /// <param name="receiveType">1: 수락, 2:거절, 3:일괄수락</param>
    /// <param name="gold">받은 골드수</param>
    /// <param name="trophyCount">받은 트로피수</param>
    /// <param name="tireCount">받은 타이어수</param>
    public static void PresentRecive(long senderAccountSeq, long presentSeq, string receiveType, long gold, long trophyCount, long tireCount)
    {
        JsonWriter writer = new JsonWriter();
        // Present receipt, id pair (10, 1). receiveType is a string, so its value is written as
        // JSON text; it is not converted.
        baseInstance.StartBodyLog(writer, 10, 1);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("SendAccountSeq");
        writer.Write(senderAccountSeq);

        writer.WritePropertyName("PresentSeq");
        writer.Write(presentSeq);

        writer.WritePropertyName("ReceiveType");
        writer.Write(receiveType);

        writer.WritePropertyName("Gold");
        writer.Write(gold);

        writer.WritePropertyName("Trophy");
        writer.Write(trophyCount);

        writer.WritePropertyName("Tire");
        writer.Write(tireCount);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 출금 취소
    /// </summary>
    public static void WithDrawalCancel()
    {
        JsonWriter writer = new JsonWriter();
        // Withdrawal cancel, id pair (1, 7). It has no parameters; the body holds only the time of
        // the call.
        baseInstance.StartBodyLog(writer, 1, 7);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("WithdrawalCancelDateTime");
        // DateTime.Now.ToString() uses the current culture's general format, with separators and
        // sub-second precision dropped. The result is not the 14-digit stamp that WithDrawal and
        // LogIn write.
        writer.Write(DateTime.Now.ToString());

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

	/// <summary>
	/// 트로피 선물
	/// </summary>
    public static void PresentTrophy(long reciveUserId ,long payAmount, long trophyCount)
    {
        JsonWriter writer = new JsonWriter();
        // Trophy gift, id pair (2, 2). The recipient ID is a long here, so ReceiveChannelUserID is
        // a JSON number, whereas ReceiveTire writes the same key as a string.
        baseInstance.StartBodyLog(writer, 2, 2);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("ReceiveChannelUserID");
        writer.Write(reciveUserId);

        writer.WritePropertyName("PayAmount");
        writer.Write(payAmount);

        writer.WritePropertyName("Trophy");
        writer.Write(trophyCount);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 아이템 유료 구매
    /// </summary>
    public static void BuyUseItem(int itemNo, long useGold, long remainGold)
    {
        JsonWriter writer = new JsonWriter();
        // Paid item purchase, id pair (7, 3). The fields match ItemBuy; only the detail id
        // differs.
        baseInstance.StartBodyLog(writer, 7, 3);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("Item");
        writer.Write(itemNo);

        writer.WritePropertyName("UseGold");
        writer.Write(useGold);

        writer.WritePropertyName("RemainGold");
        writer.Write(remainGold);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 차량 구매(클래스 직접구매)
    /// </summary>
    public static void CarBuyDirectClass(long carNo, string classIvalue, long useTrophy, long remainTrophy)
    {
        JsonWriter writer = new JsonWriter();

        // Direct class car purchase, id pair (5, 5). It has the same field set as CarChanceBuy,
        // which uses detail id 6.
        baseInstance.StartBodyLog(writer, 5, 5);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("CarNo");
        writer.Write(carNo + 1);

        writer.WritePropertyName("ClassIvalue");
        writer.Write(classIvalue);

        writer.WritePropertyName("UseTrophy");
        writer.Write(useTrophy);

        writer.WritePropertyName("RemainTrophy");
        writer.Write(remainTrophy);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

    /// <summary>
    /// 패키지 구매
    /// </summary>
    public static void PackageBuy(long packageNo, long useTrophy, long useGold, long remainTrophy, long remainGold)
    {
        JsonWriter writer = new JsonWriter();
        // Package purchase, id pair (12, 1). packageNo is written without the one-based shift used
        // for cars and drivers.
        baseInstance.StartBodyLog(writer, 12, 1);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("PackageNo");
        writer.Write(packageNo);

        writer.WritePropertyName("UseTrophy");
        writer.Write(useTrophy);

        writer.WritePropertyName("UseGold");
        writer.Write(useGold);

        writer.WritePropertyName("RemainTrophy");
        writer.Write(remainTrophy);

        writer.WritePropertyName("RemainGold");
        writer.Write(remainGold);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

	/// <summary>
	/// 동적이벤트 13 : GV3:이전차량(튜나) 획득(46종) 2013.09.06
	/// 38번 School Girl을 일괄 등록후 Car No 출력오류 났기에 새로 작성
	/// </summary>
    public static void EventCarGive31(long carNo)
    {
        JsonWriter writer = new JsonWriter();

        // Event car award, id pair (13, 1), the only event log with detail id 1. The body holds
        // just the one-based car number.
        baseInstance.StartBodyLog(writer, 13, 1);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("CarNo");
        writer.Write(carNo + 1);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

	/// <summary>
	/// 스킬 구입
	/// </summary>
    public static void BuySkill(Skill.SkillData skillData, long carIndex, long useTrophy, long useGold)
    {
        JsonWriter writer = new JsonWriter();

        // Skill purchase, id pair (14, 1). skillData.index is written raw while the car index is
        // shifted by one, so skill 0 on car index 0 is logged as SkillNo 0, CarNo 1.
        baseInstance.StartBodyLog(writer, 14, 1);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("SkillNo");
        writer.Write(skillData.index);

        writer.WritePropertyName("CarNo");
        writer.Write(carIndex + 1);

        // BuyType is 2 when the skill costs trophies and 1 for any other cost type.
        int buytype = 1;
        if (skillData.buyCostType == eSkillBuyCostType.Trophy)
            buytype = 2;
        writer.WritePropertyName("BuyType");
        writer.Write(buytype);

        writer.WritePropertyName("UseTrophy");
        writer.Write(useTrophy);

        writer.WritePropertyName("UseGold");
        writer.Write(useGold);

        writer.WritePropertyName("RemainTrophy");
        // The remaining balances come from PlayerDataBase at call time, not from the parameters,
        // so calling this before or after the purchase is applied to player data changes what gets
        // logged.
        writer.Write(PlayerDataBase.instance.trophyCount);

        writer.WritePropertyName("RemainGold");
        writer.Write(PlayerDataBase.instance.goldAmount);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }
	
	/// <summary>
	/// 스킬 업그레이드
	/// </summary>
    public static void UpgradeSkill(Skill.SkillData skillData, long carIndex, long useGold)
    {
        JsonWriter writer = new JsonWriter();

        // Skill upgrade, id pair (14, 2). RemainGold is read from PlayerDataBase when the call
        // runs, just as in BuySkill.
        baseInstance.StartBodyLog(writer, 14, 2);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("SkillNo");
        writer.Write(skillData.index);

        writer.WritePropertyName("CarNo");
        writer.Write(carIndex + 1);

        writer.WritePropertyName("UseGold");
        writer.Write(useGold);

        writer.WritePropertyName("RemainGold");
        writer.Write(PlayerDataBase.instance.goldAmount);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }
	
	/// <summary>
	/// 스킬 장착/해제
	/// </summary>
    public static void EquipSkill(Skill.SkillData skillData, long carIndex, bool isEquip)
    {
        JsonWriter writer = new JsonWriter();

        // Skill equip or unequip, id pair (14, 3).
        baseInstance.StartBodyLog(writer, 14, 3);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("SkillNo");
        writer.Write(skillData.index);

        writer.WritePropertyName("CarNo");
        writer.Write(carIndex + 1);

        // The equip state is sent as the string "Y" or "N", matching Chance rather than the
        // boolean fields.
        string equipflag = isEquip == true ? "Y" : "N";
        writer.WritePropertyName("EquipFlag");
        writer.Write(equipflag);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

	/// <summary>
	/// 동적이벤트 39 : GV3:이전차량(크리스마스 Snow Man) :주간 연료 도전 보상 (리워드) 2013.12.18
	/// </summary>
    public static void EventSendTireReward(string eventCD, int carIndex,int gold,int totalPresentScore)
    {
        // An index of -1 maps to 0 and 4 maps to 5. Because -1 + 1 is also 0, the result equals
        // carIndex + 1 for every input, the -1 case included.
        int tCarIndex = (carIndex == -1) ? 0 : carIndex + 1;

        JsonWriter writer = new JsonWriter();

        // Shares (13, 2) with the other event rewards but writes no Trohpy or Tire key, so its
        // record has fewer keys than theirs.
        baseInstance.StartBodyLog(writer, 13, 2);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("EventCD");
        writer.Write(eventCD);

        writer.WritePropertyName("CarNo");
        writer.Write(tCarIndex);

        writer.WritePropertyName("Gold");
        writer.Write(gold);

        writer.WritePropertyName("TotalPresentScore");
        writer.Write(totalPresentScore);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

	/// <summary>
	/// 장비 뽑기(아이템 구입)
	/// </summary>
    public static void EquipItemGotcha(int Type, int equipNo, int optionNo1, int optionNo2,int remainGold, int remainTrophy)
    {
        JsonWriter writer = new JsonWriter();

        // Equipment draw, id pair (16, 1). The keys here start with a lowercase letter, unlike the
        // capitalised keys in most other logs.
        baseInstance.StartBodyLog(writer, 16, 1);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("Type");
        writer.Write(Type);

        writer.WritePropertyName("equipNo");
        writer.Write(equipNo);

        writer.WritePropertyName("optionNo1");
        writer.Write(optionNo1);

        writer.WritePropertyName("optionNo2");
        writer.Write(optionNo2);

        writer.WritePropertyName("remainGold");
        writer.Write(remainGold);

        writer.WritePropertyName("remainTrophy");
        writer.Write(remainTrophy);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

	/// <summary>
	/// 장비 강화(강화중)
	/// </summary>
    public static void EquipReinForce(int mainEquipNo, int subEquipNo, bool isSuccess, int remainGold)
    {
        JsonWriter writer = new JsonWriter();

        // Equipment reinforce, id pair (16, 2). isSuccess is written as a JSON boolean.
        baseInstance.StartBodyLog(writer, 16, 2);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("mainEquipNo");
        writer.Write(mainEquipNo);

        writer.WritePropertyName("subEquipNo");
        writer.Write(subEquipNo);

        writer.WritePropertyName("isSuccess");
        writer.Write(isSuccess);

        writer.WritePropertyName("remainGold");
        writer.Write(remainGold);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

	/// <summary>
	/// 장비 인벤토리 사용갯수 구매
	/// </summary>
    public static void EquipUpgradeInvenLimit(int slotCount, int remainTrophy)
    {
        JsonWriter writer = new JsonWriter();

        // Equipment inventory expansion, id pair (16, 3). Both values are written as given.
        baseInstance.StartBodyLog(writer, 16, 3);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("slotCount");
        writer.Write(slotCount);

        writer.WritePropertyName("remainTrophy");
        writer.Write(remainTrophy);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

	/// <summary>
	/// 장비 창착물품 구매
	/// </summary>
    public static void EquipUnlockSlot(int remainTrophy)
    {
        JsonWriter writer = new JsonWriter();

        // Equipment slot unlock, id pair (16, 4). Only the remaining trophy count is recorded.
        baseInstance.StartBodyLog(writer, 16, 4);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("remainTrophy");
        writer.Write(remainTrophy);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

	/// <summary>
	/// 장비 분해
	/// </summary>
    public static void EquipItemSell(int remainGold)
    {
        JsonWriter writer = new JsonWriter();

        // Equipment breakdown, id pair (16, 5). Only the remaining gold is recorded.
        baseInstance.StartBodyLog(writer, 16, 5);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("remainGold");
        writer.Write(remainGold);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }

	/// <summary>
	/// 프로모션 팝업 표시
	/// </summary>
    public static void PromotionFlag(bool isPromotion)
    {
        JsonWriter writer = new JsonWriter();

        // Promotion popup log, id pair (17, 1). The flag is written as a JSON boolean.
        baseInstance.StartBodyLog(writer, 17, 1);

        writer.WritePropertyName("I_LogDes");
        writer.WriteObjectStart();

        writer.WritePropertyName("PromotionFlag");
        writer.Write(isPromotion);

        writer.WriteObjectEnd();
        baseInstance.EndBodyLog(writer);

        baseInstance.SendPacket(writer.ToString());
    }
}
