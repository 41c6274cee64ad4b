/*
 * Holds the reply to using an item. Parse stores the JSON and returns its success flag. The
 * getters then read the item code, item count and mission id array, with eType member names as the
 * JSON keys.
 */
using UnityEngine;
using System.NClt.Mvc;

public class HTTP_UseItem : HTTP_Data
{
    public enum eType
    {
        success,
        errorCode,
        token,
        itemCode,
        itemCount,
        missions,
        Count
    }

    public HTTP_UseItem()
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

    public int[] missions
    {
        get
        {
            return _getIntArrayData(eType.missions.ToString());
        }
    }

    public int itemCode
    {
        get
        {
            return _getIntegerData(eType.itemCode.ToString());
        }
    }

    public int itemCount
    {
        get
        {
            return _getIntegerData(eType.itemCount.ToString());
        }
    }

    public bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;

        bool isResult = true;

        // Kept even on failure so errorCode can still be read.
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
