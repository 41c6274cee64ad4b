/*
 * Holds the reply to an unlock purchase. Parse stores the JSON and returns its success flag. The
 * getters read the remaining trophies, car sequence, skill number, current point, boss type and
 * mission ids by eType key name. bossType alone shifts the stored number before returning it.
 */
using UnityEngine;
using System.NClt.Mvc;

public class HTTP_UnlockBuy : HTTP_Data
{
    public enum eType
    {
        success,
        errorCode,
        token,
        missions,
        remainTrophyCnt,
        carSeq,
        skillNo,
        curPoint,
        bossType,
        Count
    }

    public HTTP_UnlockBuy()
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

    public long remainTrophyCnt
    {
        get
        {
            return _getLongData(eType.remainTrophyCnt.ToString());
        }
    }

    public long carSeq
    {
        get
        {
            return _getLongData(eType.carSeq.ToString());
        }
    }

    public int skillNo
    {
        get
        {
            return _getIntegerData(eType.skillNo.ToString());
        }
    }

    public int curPoint
    {
        get
        {
            return _getIntegerData(eType.curPoint.ToString());
        }
    }

    public int bossType
    {
        get
        {
            // Subtracts 1 from the stored value, so 1 becomes 0 and 3 becomes 2. The other integer
            // getters return values unchanged.
            return _getIntegerData(eType.bossType.ToString()) - 1;
        }
    }


    public int[] missions
    {
        get
        {
            return _getIntArrayData(eType.missions.ToString());
        }
    }

    /// <summary>
    /// Returns 0 when the missions array is null.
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

    public bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;

        bool isResult = true;

        // Kept even on failure, so errorCode can be read afterwards.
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

    }
}
