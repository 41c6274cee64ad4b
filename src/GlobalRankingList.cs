/*
 * Holds global ranking data in two classes. One describes a leaderboard class: its rate band,
 * promotion and demotion ranges, and reward. The other holds the player's current standing plus
 * last week's reward info, filled from a server packet. Both convert the one-based class number
 * they receive to the zero-based eClassType by subtracting one.
 */
using UnityEngine;


//////////////////////////////////////////////////////
// GlobalRankingClassData
// : 리더보드 클래스 정보를 저장
//////////////////////////////////////////////////////
public class GlobalRankingClassData
{
    public GlobalRankingDefine.eClassType m_eClassType;
    public double m_StartRate;
    public double m_EndRate;
    public string m_RateTypeName;
    public int    m_UpGradeRange;
    public int    m_DownGradeRange;
    public int    m_RewardQuantity;
    public string m_RewardTypeName;

    public void init(int classNo, double startRate, double endRate, string rateName, int upRange, int downRange, int reward, string rewardName)
    {
        // Example: classNo 1 becomes enum value 0; classNo 0 would become -1, which is no named
        // member.
        m_eClassType     = (GlobalRankingDefine.eClassType)(classNo - 1);
        m_StartRate      = startRate;
        m_EndRate        = endRate;
        m_RateTypeName   = rateName;
        m_UpGradeRange   = upRange;
        m_DownGradeRange = downRange;
        m_RewardQuantity = reward;
        m_RewardTypeName = rewardName;
    }
}


//////////////////////////////////////////////////////
// GlobalRankingCommonData
// : 랭킹 클래스 정보를 저장
//////////////////////////////////////////////////////
public class GlobalRankingCommonData
{
    public class RewardData
    {
        public string                       m_LastWeekMyRankPercent;    // 지난주까지의 내 순위(%)
        public GlobalRankingDefine.eClassType m_LastWeekMyClassNo;          // 지난주 클래스번호
        public int                          m_LastWeekMyGroupNo;        // 지난주 그룹번호
    }
    /// <summary>
    /// Created together with the object, so Init can write last-week fields without a null check.
    /// </summary>
    public GlobalRankingCommonData.RewardData m_RewardData = new GlobalRankingCommonData.RewardData();
    
    public GlobalRankingDefine.eClassType m_eClassType;   // 클래스번호 (0~5, ML~SL)
    public int m_GroupNum;              // 그룹번호 (0~)
    public string m_MyRankPercent;      // 내 랭킹 위치 (%)
    public int m_MyCurrentPoint;        // 내 현재 포인트 (포인트란 랭킹 산출에 필요한 일종의 중간 값)
    /// <summary>
    /// Init never assigns m_MyRank, so after Init it keeps its default of 0.
    /// </summary>
    public int m_MyRank;                // 내 랭킹 (1~)
   
    public int m_LadderRoundNumber; // 랭킹 회차(1~)
    
    public void Init(NetRecive.GlobalRankingCommon packet)
    {
        m_eClassType  = (GlobalRankingDefine.eClassType)(packet.ladderClassNo - 1);
        m_GroupNum = packet.ladderGroupNo;
        // The rank percent is stored as the string received, not parsed into a number.
        m_MyRankPercent = packet.myLadderRate;
        m_MyCurrentPoint    = packet.myPoint;
        m_LadderRoundNumber    = packet.ladderRoundNumber;

        m_RewardData.m_LastWeekMyRankPercent   = packet.lastWeekMyLadderRate;
        m_RewardData.m_LastWeekMyClassNo       = (GlobalRankingDefine.eClassType)(packet.lastWeekLadderClassNo - 1);
        m_RewardData.m_LastWeekMyGroupNo       = packet.lastWeekLadderGroupNo;

        // The summary line is logged only when the spec's isDebugLog flag is on.
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("//////////////////// " + m_RewardData.m_LastWeekMyRankPercent + " , " + m_RewardData.m_LastWeekMyClassNo + " , " +m_RewardData.m_LastWeekMyGroupNo);
    }
}
