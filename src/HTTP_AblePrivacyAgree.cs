/*
 * Wraps a reply of a success flag and an error code; the getters read jsonData using eType member
 * names as JSON keys, so renaming a member changes the key it reads.
 */
using UnityEngine;

public class HTTP_AblePrivacyAgree : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        token,

        Count
    };

    public HTTP_AblePrivacyAgree() {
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
        // Null input fails early, before jsonData is replaced.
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
