/*
 * Holds a reply with only a success flag and an error code; Parse stores the JSON and returns
 * false on a null reader or a false success.
 */
using UnityEngine;

public class HTTP_CancelWithDrawal : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        token,
        
        Count
    };

    public HTTP_CancelWithDrawal() {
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
        bool main = true;

        // Stored before success is read, since that getter looks in jsonData.
        jsonData = reader;

        if ( !success )
            main = false;

        return main;
    } // Parse()
}
