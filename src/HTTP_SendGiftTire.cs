/*
 * Wraps the server's JSON reply to a tire-gift send. Each read-only property looks up the JSON key
 * spelled like the matching eType member. Parse stores the reply and returns its success flag, and
 * every getter reads that stored object, so Parse has to run first. IsRewardCar builds on carSeq,
 * and PrintData logs the stored reply when debug logging is on.
 */
using UnityEngine;
using System.NClt.Mvc;

public class HTTP_SendGiftTire : HTTP_Data
{
    /// <summary>
    /// Member names are the JSON keys through ToString(), so renaming a member changes which field
    /// its property reads.
    /// </summary>
    public enum eType
    {
        success,
        errorCode,
        token,
        dormancyTireSendCnt,
        dormancyGoldAmt,
        dormancyScore,
        carSeq,
        Count
    }

    public HTTP_SendGiftTire()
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

    public long dormancyTireSendCnt
    {
        get
        {
            return _getLongData(eType.dormancyTireSendCnt.ToString());
        }
    }

    public long dormancyGoldAmt
    {
        get
        {
            return _getLongData(eType.dormancyGoldAmt.ToString());
        }
    }

    public int dormancyScore
    {
        get
        {
            return _getIntegerData(eType.dormancyScore.ToString());
        }
    }

    public long carSeq
    {
        get
        {
            return _getLongData(eType.carSeq.ToString());
        }
    }

    public bool IsRewardCar()
    {
        // Any positive sequence counts as a car reward, so 0 or a negative value gives false.
        if (carSeq > 0)
        {
            return true;
        }
        return false;
    }

    public bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;

        bool isResult = true;

        // The reply is stored before success is checked, so errorCode can still be read after
        // Parse returns false.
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
        // Logs only when the debug flag in Glocalization's spec is set.
        if (Glocalization.instance.spec.isDebugLog == true)
        {
            Debug.Log(this.ToString() + " RecvData : " + jsonData.ToString());
        }
    }
}
