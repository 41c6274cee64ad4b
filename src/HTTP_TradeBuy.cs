/*
 * Holds a trade-purchase reply. Parse keeps the JSON and returns its success flag. The properties
 * then read the remaining trophy count, the car sequence and the mission id array from it, using
 * eType member names as keys.
 */
using UnityEngine;
using System.NClt.Mvc;

public class HTTP_TradeBuy : HTTP_Data
{
    /// <summary>
    /// Member names are the JSON keys, so renaming one changes what its getter reads.
    /// </summary>
    public enum eType
    {
        success,
        errorCode,
        token,
        missions,
        remainTrophyCnt,
        carSeq,
        Count
    }

    public HTTP_TradeBuy()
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

    public int[] missions
    {
        get
        {
            return _getIntArrayData(eType.missions.ToString());
        }
    }

    /// <summary>
    /// Reads the missions array on each call and returns 0 when it is null.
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

        // Stored before the success check so errorCode stays readable on failure.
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
