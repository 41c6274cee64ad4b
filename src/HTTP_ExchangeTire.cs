/*
 * Reads a reply with remaining trophies and remaining tires as long values, together with success
 * and errorCode, from the JSON kept in jsonData.
 */
using UnityEngine;

public class HTTP_ExchangeTire : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        token,
        remainTrophyCnt,
        remainTireCnt,

        Count
    };

    public HTTP_ExchangeTire() {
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

    public long remainTireCnt
    {
        get
        {
            // remainTireCnt is read from the top level here, unlike the tire count nested under
            // result in HTTP_CheckTire.
            return _getLongData(eType.remainTireCnt.ToString());
        }
    }

    public bool Parse(JSONObject reader)
    {
        bool main = true;

        jsonData = reader;

        // A false return leaves the reply stored, so errorCode and both counts can still be read.
        if ( !success )
            main = false;

        return main;
    } // Parse()

    public void PrintData ()
    {
    }
}
