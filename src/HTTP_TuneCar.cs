/*
 * Parses a car tuning reply. Parse keeps the JSON and returns its success flag. The getters then
 * read the remaining gold, the accel, speed and fuel-cost values and the mission id array by the
 * key names in eType. The stat values are returned as stored, with no offset.
 */
using UnityEngine;
using System.NClt.Mvc;

public class HTTP_TuneCar : HTTP_Data
{
    /// <summary>
    /// Member names are the JSON keys, so they have to match the reply's field names exactly.
    /// </summary>
    public enum eType
    {
        success,
        errorCode,
        token,
        missions,
        remainGoldAmt,
        carAccel,
        carSpeed,
        carFuleCost,
        Count
    }

    public HTTP_TuneCar()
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

    public long remainGoldAmt
    {
        get
        {
            return _getLongData(eType.remainGoldAmt.ToString());
        }
    }

    public int carAccel
    {
        get
        {
            return _getIntegerData(eType.carAccel.ToString());
        }
    }

    public int carSpeed
    {
        get
        {
            return _getIntegerData(eType.carSpeed.ToString());
        }
    }

    public int carFuleCost
    {
        get
        {
            return _getIntegerData(eType.carFuleCost.ToString());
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

        // Kept before the success check so errorCode remains readable after a failed Parse.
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
