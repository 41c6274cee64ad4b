/*
 * Reads car entries from the reply's compensateCars array and gives per-index accessors for each
 * entry's class, accel, speed, skill and fuel-cost fields. Each has a ...Value partner that reads
 * the matching ...Trophy key. Parse stores the reply and returns success, and the accessors read
 * from that stored object. Every accessor checks the index against carsCount first. An index
 * outside 0 to carsCount-1 logs a warning and returns an empty string or 0, so a caller sees the
 * same 0 for a bad index as for a stored 0.
 */
using UnityEngine;
using System.NClt.Mvc;

public class HTTP_TradeBuyValueList : HTTP_Data
{
    /// <summary>
    /// compensateCars is the array key in the reply, and the car... names are keys read inside each
    /// array element.
    /// </summary>
    public enum eType
    {
        success,
        errorCode,

        compensateCars,
        carClass,
        carClassTrophy,
        carAccel,
        carAccelTrophy,
        carSpeed,
        carSpeedTrophy,
        carSkill,
        carSkillTrophy,
        carFuleCost,
        carFuleCostTrophy,
        Count
    }

    public HTTP_TradeBuyValueList()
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
    /// Fetches the array again on each call and returns 0 when it is null.
    /// </summary>
    public int carsCount
    {
        get
        {
            if (cars != null)
            {
                return cars.Length;
            }
            else
            {
                return 0;
            }
        }
    }
    /// <summary>
    /// Read from jsonData on every access, so a reply must already be stored by Parse.
    /// </summary>
    public JSONObject[] cars
    {
        get
        {
            return jsonData.GetJSONArray(eType.compensateCars.ToString());
        }
    }
    public string carClass(int index)
    {
        // Example: with 3 cars, index 3 or -1 logs the warning and returns string.Empty, while
        // index 2 reads the third entry.
        if (index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : " + index);
            return string.Empty;
        }
        return cars[index].GetString(eType.carClass.ToString());
    }

    public int carClassValue(int index)
    {
        if (index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : " + index);
            return 0;
        }
        // The Value accessors return the trophy figure stored beside each stat, not the stat
        // itself: carClassValue reads carClassTrophy, carAccelValue reads carAccelTrophy, and so
        // on.
        return cars[index].GetInt(eType.carClassTrophy.ToString());
    }

    public int carAccel(int index)
    {
        if (index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : " + index);
            return 0;
        }
        return cars[index].GetInt(eType.carAccel.ToString());
    }

    public int carAccelValue(int index)
    {
        if (index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : " + index);
            return 0;
        }
        return cars[index].GetInt(eType.carAccelTrophy.ToString());
    }

    public int carSpeed(int index)
    {
        if (index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : " + index);
            return 0;
        }
        return cars[index].GetInt(eType.carSpeed.ToString());
    }

    public int carSpeedValue(int index)
    {
        if (index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : " + index);
            return 0;
        }
        return cars[index].GetInt(eType.carSpeedTrophy.ToString());
    }

    public int carSkill(int index)
    {
        if (index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : " + index);
            return 0;
        }
        return cars[index].GetInt(eType.carSkill.ToString());
    }

    public int carSkillValue(int index)
    {
        if (index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : " + index);
            return 0;
        }
        return cars[index].GetInt(eType.carSkillTrophy.ToString());
    }

    public int carFuleCost(int index)
    {
        if (index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : " + index);
            return 0;
        }
        // Uses the carFuleCost key spelling exactly as listed in eType.
        return cars[index].GetInt(eType.carFuleCost.ToString());
    }

    public int carFuleCostValue(int index)
    {
        if (index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : " + index);
            return 0;
        }
        return cars[index].GetInt(eType.carFuleCostTrophy.ToString());
    }

    public bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;

        // jsonData stays set even when success is false, so errorCode is still readable.
        jsonData = reader;
        return success;
    }

    public void PrintData()
    {

    }
}
