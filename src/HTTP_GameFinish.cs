/*
 * Reads a reply reporting remaining gold and tires, a match number, a reward car number and a list
 * of mission ids; Parse keeps the JSON in jsonData, and each getter reads its key, named after an
 * eType member, on demand.
 */
using UnityEngine;

public class HTTP_GameFinish : HTTP_Data {
    public enum eType
    {
        success,
        errorCode,
        token,
        missions,
        remainGoldAmt,
        remainTireCnt,
        matchNo,
        rewardCarNo,
        
        Count
    };

    public HTTP_GameFinish() {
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

    public long remainGoldAmt 
    {
        get
        {
            return _getLongData(eType.remainGoldAmt.ToString());
        }
    }

    public long remainTireCnt
    {
        get
        {
            return _getLongData(eType.remainTireCnt.ToString());
        }
    }

    public long matchNo
    {
        get
        {
            return _getLongData(eType.matchNo.ToString());
        }
    }

    public int rewardCarNo
    {
        get
        {
            // Returned as sent, with no one-step shift, unlike carNo in HTTP_GetCarList.
            return _getIntegerData(eType.rewardCarNo.ToString());
        }
    }

    public int[] missions
    {
        get
        {
            return _getIntArrayData(eType.missions.ToString());
        }
    }

    public int missionsCount
    {
        get
        {
            // missions is fetched once for the null check and again for Length; a null array gives
            // 0.
            if(missions == null)
                return 0;

            return missions.Length;
        }
    }

    public bool Parse(JSONObject reader)
    {
        // Null input returns false before jsonData is changed.
        if (reader == null)
            return false;
        bool main = true;

        jsonData = reader;

        if ( !success )
            main = false;

        return main;
    } // Parse()

    public void PrintData ()
    {
    }
}
