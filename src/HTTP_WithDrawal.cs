/*
 * Holds the withdrawal reply with only success and errorCode. Parse stores the JSON and returns
 * the success flag.
 */
using UnityEngine;
using System.NClt.Mvc;

public class HTTP_WithDrawal : HTTP_Data
{
    public enum eType
    {
        success,
        errorCode,
        token,
        Count
    }

    public HTTP_WithDrawal()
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

    public bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;

        bool isResult = true;

        // Stored before the success check so errorCode stays readable.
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

}
