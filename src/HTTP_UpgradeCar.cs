/*
 * Holds a car upgrade reply. Parse keeps the JSON and returns its success flag. The getters then
 * read the remaining gold and the mission id array by eType key name.
 */
using UnityEngine;
using System.NClt.Mvc;

public class HTTP_UpgradeCar : HTTP_Data
{
    public enum eType
    {
        success,
        errorCode,
        token,
        missions,
        remainGoldAmt,
        Count
    }

    public HTTP_UpgradeCar()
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

    /// <summary>
    /// Reads missions each time it is called and returns 0 when the array is null.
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




    public bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;

        bool isResult = true;

        // Stored before checking success, so errorCode stays readable after a failed Parse.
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
