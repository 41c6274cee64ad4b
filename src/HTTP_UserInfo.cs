/*
 * Wraps the full user-info reply. success, errorCode and missions are read from the top level.
 * Nearly every other value comes from the nested info object, which each getter fetches again and
 * checks for null. With no info, a getter returns its own fallback: 0 for most numbers, -1 for a
 * few, false for flags and string.Empty for text. The character, car and car-stat numbers are
 * shifted down by one before being returned. Parse stores the reply and reports success, and
 * PrintData logs it.
 */
using UnityEngine;
using System.NClt.Mvc;


public class HTTP_UserInfo : HTTP_Data
{
    /// <summary>
    /// Member names are the JSON keys, so renaming one silently changes the field its getter reads.
    /// </summary>
    public enum eType
    {
        success,
        errorCode,
        token,

        info,
        tireCnt,
        tireRemainSecs,
        canPresent,
        gold,
        trophyCnt,
        characterNo,
        randomCharacterNo,
        carNo,
        carSeq,
        carClass,
        carAccel,
        carSpeed,
        carFuleCost,
        maxDistance,
        maxPoint,
        maxCombo,
        maxGold,
        maxScore,
        maxSpeed,

        goldAmt,
        goldUse,
        playCount,
        crashCount,
        jumpCount,
        item1Use,
        item2Use,
        item3Use,
        item4Use,
        item5Use,
        item6Use,
        item7Use,
        totalDistance,
        totalCombo,
        maxSpeedCrashCount,
        totalCarDestroyCount,
        friendInviteCnt,
        dormancyTireSendCnt,
        dormancyScore,
        isDormancyRewardPopup,
        isRewardFlag,
        newWeekStart,
        nickName,
        pictureUrl,
        isRewardCompleteFlag,
        isExistGroup, //그룹 존재하는지
        rivalWinCount,
        isProfileDisplayAgreement,
        totalRankRewardInit,
        missions,

        Count
    }

    public HTTP_UserInfo()
    {
    }

    public bool success
    {
        get
        {
            return _getBoolData(eType.success.ToString());
        }
    }

    public string errorCode
    {
        get
        {
            return _getStringData(eType.errorCode.ToString());
        }
    }

    /// <summary>
    /// Fetched anew on every access. Each getter below calls it and falls back to its own default
    /// when it is null.
    /// </summary>
    public JSONObject info
    {
        get
        {
            return _getObjectData(eType.info.ToString());
        }
    }
    /// <summary>
    /// Returns 0 without info.
    /// </summary>
    public long tireCnt
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.tireCnt.ToString());
            }
            return 0;
        }
    }
    /// <summary>
    /// Returns -1 without info, which a caller can tell apart from a stored 0 seconds remaining.
    /// </summary>
    public int tireRemainSecs
    {
        get
        {
            if (info != null)
            {
                return info.GetInt(eType.tireRemainSecs.ToString());
            }
            return -1;
        }
    }

    /// <summary>
    /// Returns false when info is absent.
    /// </summary>
    public bool canPresent
    {
        get
        {
            if (info != null)
            {
                return info.GetBoolean(eType.canPresent.ToString());
            }
            return false;
        }
    }
    public bool isProfileDisplayAgreement
    {
        get
        {
            if (info != null)
            {
                return info.GetBoolean(eType.isProfileDisplayAgreement.ToString());
            }
            return false;
        }
    }
    /// <summary>
    /// gold and goldAmt are separate keys, both read as longs.
    /// </summary>
    public long gold
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.gold.ToString());
            }
            return 0;
        }
    }
    /// <summary>
    /// Uses the same -1 fallback as tireRemainSecs, not the 0 used by most counters.
    /// </summary>
    public int trophyCnt
    {
        get
        {
            if (info != null)
            {
                return info.GetInt(eType.trophyCnt.ToString());
            }
            return -1;
        }
    }

    /// <summary>
    /// Returned as stored, without the minus-one shift that characterNo applies.
    /// </summary>
    public int randomCharacterNo
    {
        get
        {
            if (info != null)
            {
                return info.GetInt(eType.randomCharacterNo.ToString());
            }
            return -1;
        }
    }

    public int characterNo
    {
        get
        {
            if (info != null)
            {
                // Returns the stored number minus 1, so 1 becomes 0. With no info the result is
                // -1, the same as for a stored 0.
                return info.GetInt(eType.characterNo.ToString()) - 1;
            }
            return -1;
        }
    }

    /// <summary>
    /// Shifted down by 1 like characterNo, but the no-info default is 0, which equals the result
    /// for a stored 1.
    /// </summary>
    public int carNo
    {
        get
        {
            if (info != null)
            {
                return info.GetInt(eType.carNo.ToString()) - 1;
            }
            return 0;
        }
    }
    public long carSeq
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.carSeq.ToString());
            }
            return 0;
        }
    }
    /// <summary>
    /// Returns string.Empty without info.
    /// </summary>
    public string carClass
    {
        get
        {
            if (info != null)
            {
                return info.GetString(eType.carClass.ToString());
            }
            return string.Empty;
        }
    }
    /// <summary>
    /// carAccel, carSpeed and carFuleCost each subtract 1 from the stored value (a stored 5 gives
    /// 4) and return 0 without info.
    /// </summary>
    public int carAccel
    {
        get
        {
            if (info != null)
            {
                return info.GetInt(eType.carAccel.ToString()) - 1;
            }
            return 0;
        }
    }
    public int carSpeed
    {
        get
        {
            if (info != null)
            {
                return info.GetInt(eType.carSpeed.ToString()) - 1;
            }
            return 0;
        }
    }
    public int carFuleCost
    {
        get
        {
            if (info != null)
            {
                return info.GetInt(eType.carFuleCost.ToString()) - 1;
            }
            return 0;
        }
    }

    /// <summary>
    /// maxDistance through maxSpeed, the usage counters and the totals below all read longs from
    /// info and fall back to 0.
    /// </summary>
    public long maxDistance
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.maxDistance.ToString());
            }
            return 0;
        }
    }
    public long maxPoint
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.maxPoint.ToString());
            }
            return 0;
        }
    }
    public long maxCombo
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.maxCombo.ToString());
            }
            return 0;
        }
    }
    public long maxGold
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.maxGold.ToString());
            }
            return 0;
        }
    }
    public long maxScore
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.maxScore.ToString());
            }
            return 0;
        }
    }
    public long maxSpeed
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.maxSpeed.ToString());
            }
            return 0;
        }
    }

    public long goldAmt
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.goldAmt.ToString());
            }
            return 0;
        }
    }
    public long goldUse
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.goldUse.ToString());
            }
            return 0;
        }
    }
    public long playCount
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.playCount.ToString());
            }
            return 0;
        }
    }
    public long crashCount
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.crashCount.ToString());
            }
            return 0;
        }
    }
    public long jumpCount
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.jumpCount.ToString());
            }
            return 0;
        }
    }

    /// <summary>
    /// item1Use to item7Use are seven separate keys, each read as a long.
    /// </summary>
    public long item1Use
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.item1Use.ToString());
            }
            return 0;
        }
    }
    public long item2Use
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.item2Use.ToString());
            }
            return 0;
        }
    }
    public long item3Use
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.item3Use.ToString());
            }
            return 0;
        }
    }
    public long item4Use
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.item4Use.ToString());
            }
            return 0;
        }
    }
    public long item5Use
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.item5Use.ToString());
            }
            return 0;
        }
    }
    public long item6Use
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.item6Use.ToString());
            }
            return 0;
        }
    }
    public long item7Use
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.item7Use.ToString());
            }
            return 0;
        }
    }

    public long totalDistance
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.totalDistance.ToString());
            }
            return 0;
        }
    }

    public long totalCombo
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.totalCombo.ToString());
            }
            return 0;
        }
    }

    public long maxSpeedCrashCount
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.maxSpeedCrashCount.ToString());
            }
            return 0;
        }
    }

    public long totalCarDestroyCount
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.totalCarDestroyCount.ToString());
            }
            return 0;
        }
    }

    /// <summary>
    /// The property name differs from its key: it reads dormancyTireSendCnt.
    /// </summary>
    public long dormancyTireCount
    {
        get
        {
            if (info != null)
            {
                return info.GetLong(eType.dormancyTireSendCnt.ToString());
            }
            return 0;
        }
    }

    /// <summary>
    /// friendInviteCnt and rivalWinCount are read as ints and return 0 without info.
    /// </summary>
    public int friendInviteCnt
    {
        get
        {
            if (info != null)
            {
                return info.GetInt(eType.friendInviteCnt.ToString());
            }
            return 0;
        }
    }

    public int rivalWinCount
    {
        get
        {
            if (info != null)
            {
                return info.GetInt(eType.rivalWinCount.ToString());
            }
            return 0;
        }
    }

    /// <summary>
    /// Counts the missions array and returns 0 when it is null.
    /// </summary>
    public int missionsCount
    {
        get
        {
            if (missions == null)
            {
                return 0;
            }
            return missions.Length;
        }
    }
    /// <summary>
    /// Read from the top level of the reply, not from info, so its result does not depend on info
    /// being present.
    /// </summary>
    public int[] missions
    {
        get
        {
            return _getIntArrayData(eType.missions.ToString());
        }
    }

    /// <summary>
    /// Returns -1 without info, like trophyCnt.
    /// </summary>
    public int dormancyScore
    {
        get
        {
            if (info == null)
                return -1;

            return info.GetInt(eType.dormancyScore.ToString());
        }
    }

    /// <summary>
    /// The flag getters from here down return false without info, and the string getters return
    /// string.Empty.
    /// </summary>
    public bool isDormancyRewardPopup
    {
        get
        {
            if (info == null)
                return false;

            return info.GetBoolean(eType.isDormancyRewardPopup.ToString());
        }
    }

    public bool isRewardFlag
    {
        get
        {
            if (info == null)
                return false;

            return info.GetBoolean(eType.isRewardFlag.ToString());
        }
    }

    public string totalRankRewardInit
    {
        get
        {
            if (info == null)
                return string.Empty;

            return info.GetString(eType.totalRankRewardInit.ToString());
        }
    }

    public string newWeekStart
    {
        get
        {
            if (info == null)
                return string.Empty;

            return info.GetString(eType.newWeekStart.ToString());
        }
    }

    public string nickName
    {
        get
        {
            if (info == null)
                return string.Empty;

            return info.GetString(eType.nickName.ToString());
        }
    }

    public string pictureUrl
    {
        get
        {
            if (info == null)
                return string.Empty;

            return info.GetString(eType.pictureUrl.ToString());
        }
    }

    public bool isRewardCompleteFlag
    {
        get
        {
            if (info == null)
                return false;

            return info.GetBoolean(eType.isRewardCompleteFlag.ToString());
        }
    }

    public bool isExistGroup
    {
        get
        {
            if (info == null)
                return false;

            return info.GetBoolean(eType.isExistGroup.ToString());
        }
    }


    public bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;

        bool isResult = true;

        // Kept even when success is false, so errorCode stays readable.
        jsonData = reader;
        if (this.success == true)
        {
        }
        else
        {
            isResult = false;
        }

        return isResult;
    }

    public void PrintData()
    {
        // Logs the class name and the whole stored reply, only when the debug flag in
        // Glocalization's spec is set.
        if (Glocalization.instance.spec.isDebugLog == true)
        {
            Debug.Log(this.ToString() + " RecvData : " + jsonData.ToString());
        }
    }
}
