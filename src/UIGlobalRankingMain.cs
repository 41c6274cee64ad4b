/*
 * Passes the data base's common data and user list, with the player's group flag, to the header
 * view and the scrolling user list.
 */
using UnityEngine;
using Message;

public class UIGlobalRankingMain : MonoBehaviour
{
    public UIGlobalRankUserScrollList m_UserScrollList;
    public UIGlobalRankCommon m_RankCommon;

    public void Init(GlobalRankingDataBase globalRankingDB, bool isExistGroup)
    {
        m_RankCommon.Init(globalRankingDB.GetCommonData(), isExistGroup);
        m_UserScrollList.Init(globalRankingDB.GetUserDataList(), isExistGroup);
    }
}
