/*
 * Reads a reply whose only payload is the boolean ClientFlag; the lookup key is the string
 * "ClientFlag", spelt exactly as the enum member, capital C included.
 */
using UnityEngine;


public class HTTP_CheckService : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        ClientFlag,
        
        Count
    };

    public HTTP_CheckService() {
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

    public bool ClientFlag
    {
        get
        {
            return _getBoolData(eType.ClientFlag.ToString());
        }
    }

    public bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;
        // Null returns false; otherwise the result is the success flag alone, whatever ClientFlag
        // holds.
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
