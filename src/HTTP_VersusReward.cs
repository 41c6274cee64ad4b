/*
 * Holds a versus reward reply. Parse stores the JSON and returns its success flag. The getters
 * then read the reward factor, the rewarded gold and the remaining gold, using eType names as
 * keys.
 */
using UnityEngine;
using System.NClt.Mvc;

public class HTTP_VersusReward : HTTP_Data
{
    public enum eType
    {
        success,
        errorCode,
        token,
        rewardFactor,
        rewardGold,
        remainGoldAmt,
        Count
    }

    public HTTP_VersusReward()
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
    /// Read as a string rather than a number.
    /// </summary>
    public string rewardFactor
    {
        get
        {
            return _getStringData(eType.rewardFactor.ToString());
        }
    }

    public long rewardGold
    {
        get
        {
            return _getLongData(eType.rewardGold.ToString());
        }
    }

    public long remainGoldAmt
    {
        get
        {
            return _getLongData(eType.remainGoldAmt.ToString());
        }
    }

    public bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;

        bool isResult = true;

        // Kept even on failure so errorCode is still readable.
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
