/*
 * Reads a reply whose tire count and remaining time sit inside a nested result object, while
 * success and errorCode stay at the top level; Parse checks only success.
 */
using UnityEngine;

public class HTTP_CheckTire : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        token,
        result,
        tireCnt,
        remainTime,
            
        Count
    };

    public HTTP_CheckTire() {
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

    public int tireCnt
    {
        get
        {
            // Looks up the nested result object on every access; when it is not found, a warning
            // is logged and 0 is returned, the same value as a real zero count.
            JSONObject data = _getObjectData(eType.result.ToString());
            if( data != null )
                return data.GetInt(eType.tireCnt.ToString());

            Debug.LogWarning("Not Find Result Object");
            return 0;
        }
    }

    public int remainTime 
    {
        get
        {
            // Same lookup and 0 fallback as tireCnt, so a missing result reads as no time
            // remaining.
            JSONObject data = _getObjectData(eType.result.ToString());
            if( data != null )
                return data.GetInt(eType.remainTime.ToString());

            Debug.LogWarning("Not Find Result Object");
            return 0;
        }
    }

    public bool Parse(JSONObject reader)
    {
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
