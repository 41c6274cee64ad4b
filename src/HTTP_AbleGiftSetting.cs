/*
 * Holds a server reply made of a success flag and an error code; Parse stores the JSON, and each
 * getter looks its key up by the name of an eType member.
 */
using UnityEngine;

public class HTTP_AbleGiftSetting : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        token,

        Count
    };

    public HTTP_AbleGiftSetting() {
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
        // A null reader returns false at once and leaves jsonData unchanged.
        if (reader == null)
            return false;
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
