/*
 * Parses a reply holding only success and errorCode; Parse keeps the JSONObject in jsonData, and
 * the getters read it again on every access.
 */
using UnityEngine;

public class HTTP_BoastAble : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        token,

        Count
    };

    public HTTP_BoastAble() {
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

        jsonData = reader;

        // After a false return the reply is still stored, so callers can read errorCode.
        if ( !success )
            main = false;

        return main;
    } // Parse()

    public void PrintData ()
    {
    }
}
